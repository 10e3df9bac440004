/*
 * Manages window lifetimes around a gateway. It lazily creates at most one selector window and one
 * tray icon through the factories App supplies. It clears the window reference when that window
 * closes, so the next OpenSelector builds a new one. Exit disposes the icon before shutting down.
 * It also launches the editor and demo commands the gateway reports, and keeps the custom entries
 * of the inherited profile list in step with the gateway. One lock guards the view and icon
 * fields.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Fentetia.Interop;
using System;
using Fentetia.Pcee.Common;

namespace Fentetia.Pcee.Selector
{
    public class MainViewModel : FentetiaViewModel
    {
        /// <summary>
        /// Called with this model to build a window. The factory is kept so a fresh selector can be
        /// created each time the previous one has closed.
        /// </summary>
        private readonly Func<MainViewModel, ISelectorView> selectorViewFactory;
        private readonly Func<MainViewModel, IPceeNotificationAreaIcon> notificationAreaIconFactory;
        private readonly object lockObject = new object();

        private ISelectorView currentSelectorView;
        private IPceeNotificationAreaIcon currentNotificationAreaIcon;

        private bool creatingSelector;

        public MainViewModel(Func<MainViewModel, ISelectorView> selectorViewFactory, Func<MainViewModel, IPceeNotificationAreaIcon> notificationAreaIconFactory, IFentetiaGateway gateway)
            : base(gateway)
        {
            this.selectorViewFactory = selectorViewFactory;
            this.notificationAreaIconFactory = notificationAreaIconFactory;
        }

        public bool IsEditorInstalled 
        {
            get
            {
                return !string.IsNullOrEmpty(Gateway.FentetiaProfileEditorCommand);
            }  
        }

        public bool IsDemoInstalled 
        {
            get
            {
                return !string.IsNullOrEmpty(Gateway.FentetiaDemoAppCommand);
            } 
        }

        public void OpenSelector()
        {
            lock (this.lockObject)
            {
                // Guards against re-entry while the factory runs on the same thread. The lock
                // alone does not prevent that, because Monitor locks are re-entrant.
                if (this.creatingSelector)
                {
                    return;
                }

                try
                {
                    this.creatingSelector = true;
                    
                    if (this.currentSelectorView == null)
                    {
                        this.currentSelectorView = this.selectorViewFactory(this);
                        this.currentSelectorView.Closed += OnSelectorViewClosed;
                    }
                }
                finally
                {
                    this.creatingSelector = false;
                }
            }

            // Runs outside the lock. If a window is already open, it is simply shown and activated
            // again.
            this.currentSelectorView.Show();
        }

        public void ShowInTray()
        {
            lock (this.lockObject)
            {
                if (this.currentNotificationAreaIcon == null)
                {
                    this.currentNotificationAreaIcon = this.notificationAreaIconFactory(this);
                }
            }
        }

        public void Exit()
        {
            lock (this.lockObject)
            {
                if (this.currentNotificationAreaIcon != null)
                {
                    this.currentNotificationAreaIcon.Dispose();
                    this.currentNotificationAreaIcon = null;
                }

                Application.Current.Shutdown();
            }
        }

        public void OpenEditor()
        {
            LaunchProcess(Gateway.FentetiaProfileEditorCommand);
        }

        public void PlayDemo()
        {
            LaunchProcess(Gateway.FentetiaDemoAppCommand);
        }

        protected override void RefreshProfiles()
        {
            // Custom profiles are synced only when an editor command is present. Otherwise the
            // list is left unchanged.
            if (!string.IsNullOrEmpty(Gateway.FentetiaProfileEditorCommand))
            {
                // only add the custom profiles; the built-in are already there
                var profiles = this.Gateway.GetProfiles().Where(x => FentetiaViewModel.IsCustomProfile(x.Id)).ToList();

                // see if we need to add any new profile
                foreach (var profile in profiles)
                {
                    // Profiles are matched by Id. A known id has its name refreshed, and an
                    // unknown id is added.
                    if (Profiles.CustomProfiles.Any(p => p.Id == profile.Id))
                    {
                        // found profile, update the name
                        Profiles.CustomProfiles.First(p => p.Id == profile.Id).Name = profile.Name;
                    }
                    else
                    {
                        Profiles.Add(new Fentetia.Pcee.Common.ProfileInfo(profile.Id) { Name = profile.Name }); 
                    }
                }

                // see if we need to remove any existing profile
                foreach (var profileToRemove in Profiles.CustomProfiles.Select(x => x.Id).Except(profiles.Select(x => x.Id)).ToList())
                {
                    // Ids held locally but no longer returned by the gateway are removed. The
                    // difference is materialized with ToList first, so removing entries does not
                    // alter the sequence being enumerated.
                    Profiles.Remove(profileToRemove);
                }
            }
        }

        private static void LaunchProcess(string command)
        {
            if (!string.IsNullOrEmpty(command))
            {
                Process.Start(command);
            }
        }

        private void OnSelectorViewClosed(object sender, EventArgs e)
        {
            lock (this.lockObject)
            {
                ISelectorView view = (ISelectorView)sender;
                view.Closed -= this.OnSelectorViewClosed;

                // Clears the field only if it still refers to the closing window, so a newer view
                // is not dropped.
                if (this.currentSelectorView == view)
                {
                    this.currentSelectorView = null;
                }
            }
        }
    }
}
