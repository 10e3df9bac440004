// Stand-in for the audio service's interop: the real gateway talks to the service and its driver,
// which don't exist here.
using System;

namespace Fentetia.Interop
{
    /// <summary>
    /// The technologies the service has switched on.
    /// </summary>
    [Flags]
    public enum MasterEnables
    {
        Volume = 1,
        VirtualSpeaker = 2,
        OTTSnativePassthrough = 4
    }
}
