using System.Drawing;
using System.Windows.Forms;
using Fentetia.Pcee.Common.Properties;

namespace Fentetia.Pcee.Selector
{
    /// <summary>
    /// The tray icon, a Windows Forms NotifyIcon since WPF has none: a left click opens the
    /// selector, and its menu offers the demo, where installed, and Exit.
    /// </summary>
    public sealed class PceeNotificationAreaIcon : IPceeNotificationAreaIcon
    {
        private readonly NotifyIcon notifyIcon;

        public PceeNotificationAreaIcon(MainViewModel viewModel)
        {
            var menu = new ContextMenuStrip();
            if (viewModel.IsDemoInstalled)
            {
                menu.Items.Add(Resources.IDS_MENU_DEMO, null, (s, e) => viewModel.PlayDemo());
            }

            menu.Items.Add(Resources.IDS_MENU_EXIT, null, (s, e) => viewModel.Exit());

            // No icon art exists, so a stock icon stands in.
            this.notifyIcon = new NotifyIcon
            {
                Icon = SystemIcons.Application,
                Text = "Fentetia Advanced Audio",
                ContextMenuStrip = menu,
                Visible = true
            };

            this.notifyIcon.MouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    viewModel.OpenSelector();
                }
            };
        }

        public void Dispose()
        {
            this.notifyIcon.Visible = false;
            this.notifyIcon.Dispose();
        }
    }
}
