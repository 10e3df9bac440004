// Stand-in for the audio service's interop: the real gateway talks to the service and its driver,
// which don't exist here.
using System;
using System.Collections.Generic;

namespace Fentetia.Interop
{
    public interface IFentetiaGateway
    {
        /// <summary>
        /// Raised when the service's profiles or its selected profile change.
        /// </summary>
        event EventHandler ProfilesChanged;

        /// <summary>
        /// The command that starts the profile editor; null or empty when it is not installed.
        /// </summary>
        string FentetiaProfileEditorCommand { get; }

        /// <summary>
        /// The command that starts the demo; null or empty when it is not installed.
        /// </summary>
        string FentetiaDemoAppCommand { get; }

        int SelectedProfileId { get; set; }

        IEnumerable<ProfileInfo> GetProfiles();

        /// <summary>
        /// One level per frequency band, in dB below full scale.
        /// </summary>
        float[] GetVisualizationData();
    }
}
