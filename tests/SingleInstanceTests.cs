/*
 * Two SingleInstance objects share one name in one process. The first creates the mutex and the
 * second finds that it already exists. The second then sends its arguments over the pipe to the
 * first one's listener.
 */
using System;
using System.Threading;
using Fentetia.Pcee.Common;
using Xunit;

namespace Fentetia.Pcee.Tests
{
    public class SingleInstanceTests
    {
        [Fact]
        public void LaterInstanceHandsItsArgumentsToTheFirst()
        {
            // A fresh GUID keeps the mutex and pipe name apart from other runs.
            string name = "pcee4_" + Guid.NewGuid().ToString("N");
            string[] received = null;
            var done = new ManualResetEventSlim();

            using (var first = new SingleInstance(name, true))
            using (var second = new SingleInstance(name, true))
            {
                Assert.True(first.IsFirstInstance);
                Assert.False(second.IsFirstInstance);

                first.ReceiveArgumentsCompleted += (s, e) =>
                {
                    received = e.Arguments;
                    done.Set();
                };
                first.ListenForArguments();
                // The argument "x y" checks that a value with a space arrives as one string, since
                // each string is written with its length first.
                second.SendArgumentsToFirstInstance(new[] { "-autostart", "x y" });

                // The event fires on the listener thread, so the test waits on the signal, for at
                // most 10 seconds.
                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(new[] { "-autostart", "x y" }, received);
            }
        }
    }
}
