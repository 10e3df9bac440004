using System;

namespace Fentetia.Pcee.Selector
{
    /// <summary>
    /// The profile selector pop-up.
    /// </summary>
    public interface ISelectorView
    {
        event EventHandler Closed;

        void Show();
    }
}
