/*
 * Entry point that keeps a single running instance. The first instance runs the App and accepts
 * argument arrays from later launches, while any later instance only forwards its own arguments
 * and exits. Arguments from either source open the selector unless they contain the autostart
 * switch, so a launch with that switch only brings up the tray icon.
 */
using System;
using System.Linq;
using System.Windows;
using Fentetia.Pcee.Common;

namespace Fentetia.Pcee.Selector
{
    public static class Program
    {
        private const string UniqueInstanceName = "Fentetia_{98F592EA-54FA-4B97-80D8-26E8E1139B30}";
        private const string AutoStartSwitch = "-autostart";

        [STAThread]
        public static void Main(string[] args)
        {
            ProgramHelper.ForceRevertFromDemoMode();

            ProgramHelper.InitializeCultures();

            using (var singleInstance = new SingleInstance(UniqueInstanceName, true))
            {
                if (singleInstance.IsFirstInstance)
                {
                    singleInstance.ReceiveArgumentsCompleted += (s, e) => ProcessArguments(e.Arguments);

                    var app = new App();

                    // Startup handlers run in the order they are added, so this instance's own
                    // arguments are processed before it listens for others. Startup is raised only
                    // when App.OnStartup passes its checks.
                    app.Startup += (s, e) => ProcessArguments(args);

                    // start the listening for other instances only after the processing of the arguments has been complete
                    app.Startup += (s, e) => singleInstance.ListenForArguments();

                    app.Run();
                }
                else
                {
                    singleInstance.SendArgumentsToFirstInstance(args);
                }
            }
        }

        private static void ProcessArguments(string[] args)
        {
            if (args == null)
            {
                return;
            }

            // The match ignores case, so -AutoStart also counts. An empty array contains no switch
            // and does open the selector.
            if (!args.Any(x => string.Compare(x, AutoStartSwitch, StringComparison.InvariantCultureIgnoreCase) == 0))
            {
                var app = Application.Current as App;

                if (app != null)
                {
                    // Queued on the dispatcher so that OpenSelector runs on the UI thread after
                    // the current work finishes.
                    app.Dispatcher.BeginInvoke((Action)app.Model.OpenSelector);
                }
            }
        }
    }
}
