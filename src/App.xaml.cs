/*
 * Starts the WPF application only after a gateway has been obtained and its master enables pass a
 * check. It then builds the main view model with factories for the selector window and the tray
 * icon, and puts the icon in the tray. If the gateway is null or the check fails, both base
 * startup and model creation are skipped. A dispatcher exception of COM type becomes an error
 * message box and an explicit shutdown with the COM exit code. The gateway is disposed on exit.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using Fentetia.Interop;
using Fentetia.Pcee.Common;
using Fentetia.Pcee.Common.Properties;

namespace Fentetia.Pcee.Selector
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// This is the exact enable combination that makes startup refuse to continue, either alone
        /// or with native passthrough added (see VerifyMasterEnables).
        /// </summary>
        private const MasterEnables HeadphoneMasterEnables = MasterEnables.Volume | MasterEnables.VirtualSpeaker;

        private FentetiaGateway gateway;

        public App()
        {
            InitializeComponent();

            // Published as the FlowDirection resource so XAML can mirror its layout when the
            // current UI culture reads right to left.
            FlowDirection flowDirection = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft
                                              ? FlowDirection.RightToLeft
                                              : FlowDirection.LeftToRight;
            Resources.Add("FlowDirection", flowDirection);
        }

        internal MainViewModel Model { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            this.gateway = ProgramHelper.InitializeAndVerifyVersion();

            if (this.gateway != null && this.VerifyMasterEnables())
            {
                // The process lives in the tray, so closing the selector window must not end it.
                // Shutdown happens only through an explicit Shutdown call, as in
                // MainViewModel.Exit or HandleException.
                this.ShutdownMode = ShutdownMode.OnExplicitShutdown;

                this.DispatcherUnhandledException += this.OnDispatcherUnhandledException;

                this.Model = new MainViewModel(
                    m => new SelectorView(m),
                    m => new PceeNotificationAreaIcon(m),
                    this.gateway);

                this.Model.ShowInTray();

                base.OnStartup(e);
            }
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = HandleException(e.Exception);
        }

        public static bool HandleException(Exception ex)
        {
            if (ex is COMException)
            {
                // A hidden zero-size window is shown so it can serve as the owner of the message
                // box, and it is closed as soon as the box is dismissed.
                Window win = new Window()
                {
                    Width = 0,
                    Height = 0,
                    ShowInTaskbar = false,
                    WindowStyle = WindowStyle.None,
                    Focusable = false,
                    ResizeMode = ResizeMode.NoResize
                };

                win.Show();
                MessageBox.Show(win, 
                                Fentetia.Pcee.Common.Properties.Resources.IDS_ERROR_02, 
                                "Fentetia Advanced Audio", 
                                MessageBoxButton.OK, 
                                MessageBoxImage.Error);
                win.Close();

                Application.Current.Shutdown((int)ProgramHelper.ExitCode.COMException);

                // Returning true marks the dispatcher exception as handled. Any other exception
                // type returns false and stays unhandled.
                return true;
            }

            return false;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);

            if (this.gateway != null)
            {
                this.gateway.Dispose();
                this.gateway = null;
            }
        }

        private bool VerifyMasterEnables()
        {
            MasterEnables enables;
            try
            {
                enables = this.gateway.GetTechnologyMasterEnables();
            }
            catch
            {
                MessageBox.Show(Fentetia.Pcee.Common.Properties.Resources.IDS_ERROR_02, "Fentetia Advanced Audio", MessageBoxButton.OK, MessageBoxImage.Error);

                // After the error box, this exits with the COM exit code and returns false, so
                // OnStartup skips creating the model.
                ProgramHelper.Exit(ProgramHelper.ExitCode.COMException);
                return false;
            }

            // Startup is refused when enables equal exactly Volume plus VirtualSpeaker, or that
            // pair plus native passthrough. Any other combination passes, including one with other
            // extra bits.
            if (enables == HeadphoneMasterEnables || enables == (HeadphoneMasterEnables | MasterEnables.OTTSnativePassthrough))
            {
                string error = String.Format(CultureInfo.CurrentCulture, Fentetia.Pcee.Common.Properties.Resources.IDS_ERROR_04, "Fentetia Headphone", "Fentetia Advanced Audio");
                MessageBox.Show(error, "Fentetia Advanced Audio", MessageBoxButton.OK, MessageBoxImage.Error);

                ProgramHelper.Exit(ProgramHelper.ExitCode.UC_ProgramRunning);
                return false;
            }

            return true;
        }
    }
}
