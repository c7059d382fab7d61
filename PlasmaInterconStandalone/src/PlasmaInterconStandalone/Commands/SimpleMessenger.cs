using System;

namespace PlasmaInterconStandalone.Commands
{
    /// <summary>
    /// Passes short text messages from the window to the views, such as "RapidFocus", which asks
    /// the rapid menu to put focus on its first box.
    /// </summary>
    public class SimpleMessenger
    {
        public static SimpleMessenger Instance { get; } = new SimpleMessenger();

        /// <summary>
        /// Raised with the message each time one is sent.
        /// </summary>
        public event EventHandler<string> MessageValueChanged;

        public void RaiseMessageValueChanged(string message)
        {
            MessageValueChanged?.Invoke(this, message);
        }
    }
}
