/*
 * The popup selector window, bound to the main view model. It places itself at the bottom right of
 * the work area whenever its size changes, and runs the visualizer only while it is active. It
 * closes itself when it loses activation, which lets the model create a fresh window next time.
 * The closing flag keeps a deactivation that happens during a close from triggering a second Close
 * call.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Fentetia.Pcee.Common;
using Fentetia.Pcee.Common.Controls;
using Fentetia.Pcee.Common.Properties;

namespace Fentetia.Pcee.Selector
{
    /// <summary>
    /// Interaction logic for SelectorView.xaml
    /// </summary>
    public partial class SelectorView : Window, ISelectorView
    {
        private MainViewModel viewModel;
        private bool closing;

        public SelectorView(MainViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.DataContext = viewModel;

            this.InitializeComponent();
        }

        private void OnGearButtonClick(object sender, RoutedEventArgs e)
        {
            if (this.viewModel.IsEditorInstalled)
            {
                this.viewModel.OpenEditor();
            }
            else
            {
                // Without an editor, the gear toggles between the main and about panels, and About
                // is always set to the opposite of Main's new state.
                this.Main.Visibility = this.Main.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                this.About.Visibility = this.Main.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        private void OnProfileButtonClick(object sender, RoutedEventArgs e)
        {
            // The clicked button's DataContext is expected to be a ProfileInfo, and its Id is
            // passed to the model.
            this.viewModel.SelectProfile(((ProfileInfo)((FrameworkElement)sender).DataContext).Id);
        }

        public string Trademark
        {
            get
            {
                return Fentetia.Pcee.Common.Properties.Resources.IDS_DAA_TRADEMARK;
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // support to drag the window
            this.DragMove();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Restarted on every activation. It samples at the model's period and turns each data
            // read into spectrum values.
            this.Visualizer.Start(TimeSpan.FromMilliseconds(this.viewModel.VisualizationSamplingPeriod), () => SpectrumValues.FromVisualizationData(this.viewModel.GetVisualizationData()));
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // this is here because the Height of the window is NaN initially, so we can't compute the correct position in the constructor
            this.Left = SystemParameters.WorkArea.Width - (this.ActualWidth + 5);
            this.Top = SystemParameters.WorkArea.Height - this.ActualHeight;
        }

        protected override void OnDeactivated(EventArgs e)
        {
            base.OnDeactivated(e);

            this.Visualizer.Stop();

            // A deactivation that is not part of a close closes the window. One that happens while
            // closing only resets the flag.
            if (!this.closing)
            {
                Close();
            }
            else
            {
                this.closing = false;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            this.closing = false;

            base.OnClosed(e);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // this is here because we don't want to close the application like a tool window that 
            // dissappear when loses focus (http://stackoverflow.com/questions/5124621/prevent-wpf-window-from-closing-when-deactivated-until-task-ends)
            this.closing = true;

            base.OnClosing(e);
        }

        void ISelectorView.Show()
        {
            this.Show();
            this.Activate();
        }

        event EventHandler ISelectorView.Closed
        {
            add
            {
                this.Closed += value;
            }
            remove
            {
                this.Closed -= value;
            }
        }
    }
}
