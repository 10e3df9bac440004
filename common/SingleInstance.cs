using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace Fentetia.Pcee.Common
{
    public class ReceiveArgumentsCompletedEventArgs : EventArgs
    {
        public ReceiveArgumentsCompletedEventArgs(string[] arguments)
        {
            this.Arguments = arguments;
        }

        public string[] Arguments { get; private set; }
    }

    /// <summary>
    /// Keeps one instance of a program running (per user, if asked); later launches hand their
    /// arguments to the first over a named pipe.
    /// </summary>
    public class SingleInstance : IDisposable
    {
        private const int ConnectTimeout = 5000;

        private readonly string name;
        private readonly Mutex mutex;
        private readonly bool isFirstInstance;

        public SingleInstance(string name, bool perUser)
        {
            this.name = perUser ? name + "_" + Environment.UserName : name;
            this.mutex = new Mutex(true, this.name, out this.isFirstInstance);
        }

        /// <summary>
        /// Raised on the listening thread with the arguments of each later launch.
        /// </summary>
        public event EventHandler<ReceiveArgumentsCompletedEventArgs> ReceiveArgumentsCompleted;

        public bool IsFirstInstance
        {
            get { return this.isFirstInstance; }
        }

        public void SendArgumentsToFirstInstance(string[] args)
        {
            using (var pipe = new NamedPipeClientStream(".", this.name, PipeDirection.Out))
            {
                try
                {
                    pipe.Connect(ConnectTimeout);
                }
                catch (TimeoutException)
                {
                    // The first instance isn't listening; this launch just ends.
                    return;
                }

                var writer = new BinaryWriter(pipe);
                writer.Write(args.Length);
                foreach (string arg in args)
                {
                    writer.Write(arg);
                }

                writer.Flush();
            }
        }

        /// <summary>
        /// Listens in the background, for as long as the program runs.
        /// </summary>
        public void ListenForArguments()
        {
            var thread = new Thread(this.Listen) { IsBackground = true };
            thread.Start();
        }

        public void Dispose()
        {
            if (this.isFirstInstance)
            {
                this.mutex.ReleaseMutex();
            }

            this.mutex.Dispose();
        }

        private void Listen()
        {
            while (true)
            {
                string[] args;
                using (var pipe = new NamedPipeServerStream(this.name, PipeDirection.In))
                {
                    pipe.WaitForConnection();

                    var reader = new BinaryReader(pipe);
                    args = new string[reader.ReadInt32()];
                    for (int i = 0; i < args.Length; i++)
                    {
                        args[i] = reader.ReadString();
                    }
                }

                this.ReceiveArgumentsCompleted?.Invoke(this, new ReceiveArgumentsCompletedEventArgs(args));
            }
        }
    }
}
