using System.Windows;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Window helpers.
    /// </summary>
    public static class WindowUtilities
    {
        /// <summary>
        /// Brings the window back in front and gives it focus, restoring it when it is minimised.
        /// </summary>
        public static void ActivateWindow(Window window)
        {
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            window.Activate();
            window.Focus();
        }
    }
}
