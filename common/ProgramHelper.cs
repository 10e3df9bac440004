using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Markup;
using Fentetia.Interop;
using Fentetia.Pcee.Common.Properties;

namespace Fentetia.Pcee.Common
{
    public static class ProgramHelper
    {
        /// <summary>
        /// The major version of the service this program is built for.
        /// </summary>
        private const int ServiceMajorVersion = 4;

        public enum ExitCode
        {
            COMException = 1,
            UC_ProgramRunning = 2,
            WrongServiceVersion = 3
        }

        public static void Exit(ExitCode exitCode)
        {
            Application.Current.Shutdown((int)exitCode);
        }

        /// <summary>
        /// Returns the gateway, or null after showing the error and exiting when the service can't
        /// be reached or is of another version.
        /// </summary>
        public static FentetiaGateway InitializeAndVerifyVersion()
        {
            FentetiaGateway gateway = null;
            try
            {
                gateway = new FentetiaGateway();
                if (gateway.Version.Major == ServiceMajorVersion)
                {
                    return gateway;
                }

                ShowError(string.Format(CultureInfo.CurrentCulture, Resources.IDS_ERROR_VERSION, gateway.Version));
                Exit(ExitCode.WrongServiceVersion);
            }
            catch (COMException)
            {
                ShowError(Resources.IDS_ERROR_02);
                Exit(ExitCode.COMException);
            }

            if (gateway != null)
            {
                gateway.Dispose();
            }

            return null;
        }

        public static void ForceRevertFromDemoMode()
        {
            try
            {
                using (var gateway = new FentetiaGateway())
                {
                    gateway.RevertFromDemoMode();
                }
            }
            catch (COMException)
            {
                // An unreachable service is reported by InitializeAndVerifyVersion.
            }
        }

        /// <summary>
        /// WPF formats with en-US unless told otherwise; this makes it use the user's culture.
        /// </summary>
        public static void InitializeCultures()
        {
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        private static void ShowError(string message)
        {
            MessageBox.Show(message, "Fentetia Advanced Audio", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
