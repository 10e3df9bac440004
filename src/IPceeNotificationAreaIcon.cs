using System;

namespace Fentetia.Pcee.Selector
{
    /// <summary>
    /// The program's icon in the notification area; disposing it removes it.
    /// </summary>
    public interface IPceeNotificationAreaIcon : IDisposable
    {
    }
}
