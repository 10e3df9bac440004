// Stand-in for the audio service's interop: the real gateway talks to the service and its driver,
// which don't exist here. This one keeps the service's state in memory, public and settable, so
// the program runs and tests can arrange it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentetia.Interop
{
    public class FentetiaGateway : IFentetiaGateway, IDisposable
    {
        public const int BandCount = 16;

        /// <summary>
        /// The level of a band that carries no sound.
        /// </summary>
        public const float SilenceLevel = -96f;

        private IList<ProfileInfo> profiles = new[]
        {
            new ProfileInfo { Id = 0, Name = "Movie" },
            new ProfileInfo { Id = 1, Name = "Music" },
            new ProfileInfo { Id = 2, Name = "Game" }
        };

        private int selectedProfileId;

        public event EventHandler ProfilesChanged;

        public Version Version { get; set; } = new Version(4, 0);

        public MasterEnables MasterEnables { get; set; } = MasterEnables.Volume;

        public bool IsInDemoMode { get; set; }

        public string FentetiaProfileEditorCommand { get; set; }

        public string FentetiaDemoAppCommand { get; set; }

        public IList<ProfileInfo> Profiles
        {
            get
            {
                return this.profiles;
            }
            set
            {
                this.profiles = value;
                this.ProfilesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int SelectedProfileId
        {
            get
            {
                return this.selectedProfileId;
            }
            set
            {
                this.selectedProfileId = value;
                this.ProfilesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public IEnumerable<ProfileInfo> GetProfiles()
        {
            return this.profiles;
        }

        public MasterEnables GetTechnologyMasterEnables()
        {
            return this.MasterEnables;
        }

        public void RevertFromDemoMode()
        {
            this.IsInDemoMode = false;
        }

        /// <summary>
        /// No audio passes through the stand-in, so every band is silent.
        /// </summary>
        public float[] GetVisualizationData()
        {
            return Enumerable.Repeat(SilenceLevel, BandCount).ToArray();
        }

        public void Dispose()
        {
        }
    }
}
