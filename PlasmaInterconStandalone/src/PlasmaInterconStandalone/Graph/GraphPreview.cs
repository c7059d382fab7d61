using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// The graph preview opened by the Graph (F8) button: a window over the main window showing
    /// the graph column (MainWindow.FullGraph) enlarged. It is a live copy, so it follows zooming,
    /// panning and highlighting in the main window. Escape or a click closes it.
    /// </summary>
    public static class GraphPreview
    {
        private static Window previewWindow;

        /// <summary>
        /// Opens the preview (or brings it to the front when it is open already) when
        /// <paramref name="show"/> is true, and closes it when false.
        /// </summary>
        public static void GraphFunction(bool show)
        {
            if (!show)
            {
                if (previewWindow != null)
                {
                    previewWindow.Close();
                }
                return;
            }

            if (previewWindow != null)
            {
                previewWindow.Activate();
                return;
            }

            MainWindow mainWindow = MainWindow.mainWindow;
            Border copy = new Border
            {
                Background = new VisualBrush(mainWindow.FullGraph) { Stretch = Stretch.Uniform }
            };

            Window window = new Window
            {
                Title = "Graph",
                Owner = mainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false,
                Width = SystemParameters.WorkArea.Width * 0.9,
                Height = SystemParameters.WorkArea.Height * 0.9,
                Background = mainWindow.Context.GraphBack,
                Content = copy
            };
            window.KeyDown += (sender, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    window.Close();
                    e.Handled = true;
                }
            };
            window.MouseLeftButtonDown += (sender, e) => window.Close();
            window.Closed += (sender, e) => previewWindow = null;
            previewWindow = window;
            window.Show();
        }
    }
}
