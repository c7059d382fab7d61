using System;
using System.Windows;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Display scale and the window's aspect ratio.
    /// </summary>
    public static class WindowAspectRatio
    {
        /// <summary>
        /// The display scale in percent: 100 at 96 DPI.
        /// </summary>
        public static int GetWindowsScale()
        {
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                return (int)Math.Round(graphics.DpiX * 100 / 96);
            }
        }

        /// <summary>
        /// Keeps the window at the width to height ratio it has now when its width is changed.
        /// </summary>
        public static void Register(Window window)
        {
            double ratio = window.Width / window.Height;
            window.SizeChanged += (sender, e) =>
            {
                if (e.WidthChanged)
                {
                    window.Height = window.Width / ratio;
                }
            };
        }
    }
}
