using System;
using System.Linq;
using Fentetia.Interop;

namespace Fentetia.Pcee.Common
{
    /// <summary>
    /// The profiles of the service, kept in step with it each time it says they changed.
    /// </summary>
    public abstract class FentetiaViewModel
    {
        /// <summary>
        /// The highest id of the built-in profiles (0 Movie, 1 Music, 2 Game).
        /// </summary>
        private const int LastBuiltInProfileId = 2;

        protected FentetiaViewModel(IFentetiaGateway gateway)
        {
            this.Gateway = gateway;
            this.Profiles = new ProfileCollection();

            foreach (var profile in gateway.GetProfiles().Where(x => !IsCustomProfile(x.Id)))
            {
                this.Profiles.Add(new ProfileInfo(profile.Id) { Name = profile.Name });
            }

            gateway.ProfilesChanged += this.OnProfilesChanged;
            this.OnProfilesChanged(gateway, EventArgs.Empty);
        }

        public IFentetiaGateway Gateway { get; private set; }

        public ProfileCollection Profiles { get; private set; }

        /// <summary>
        /// How often, in milliseconds, the views poll the visualization data.
        /// </summary>
        public int VisualizationSamplingPeriod
        {
            get { return 50; }
        }

        public static bool IsCustomProfile(int id)
        {
            return id > LastBuiltInProfileId;
        }

        /// <summary>
        /// Makes the profile the service's selected one, and the only one marked selected.
        /// </summary>
        public void SelectProfile(int id)
        {
            this.Gateway.SelectedProfileId = id;
            this.MarkSelected(id);
        }

        public float[] GetVisualizationData()
        {
            return this.Gateway.GetVisualizationData();
        }

        protected abstract void RefreshProfiles();

        private void OnProfilesChanged(object sender, EventArgs e)
        {
            this.RefreshProfiles();
            this.MarkSelected(this.Gateway.SelectedProfileId);
        }

        private void MarkSelected(int id)
        {
            foreach (var profile in this.Profiles)
            {
                profile.IsSelected = profile.Id == id;
            }
        }
    }
}
