// Stand-in for the audio service's interop: the real gateway talks to the service and its driver,
// which don't exist here.
namespace Fentetia.Interop
{
    /// <summary>
    /// A sound profile as the service reports it.
    /// </summary>
    public class ProfileInfo
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
