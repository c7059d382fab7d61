using System.Globalization;
using System.Windows;

namespace PlasmaInterconStandalone.MoveOriginWindow
{
    /// <summary>
    /// The Move Origin window: the user picks a point on the graph, and Accept moves the whole job
    /// so that this point becomes the origin.
    /// </summary>
    public partial class MoveOrigin : Window
    {
        private readonly MoveOriginViewModel model;

        public MoveOrigin(MoveOriginViewModel model)
        {
            InitializeComponent();
            this.model = model;
            DataContext = model;
        }

        /// <summary>
        /// Moves every event by minus the picked origin, so that the picked point becomes (0, 0),
        /// and closes the window. Values that are not numbers leave the job as it is.
        /// </summary>
        public void Accept_F10()
        {
            // MouseSetOrigin writes the point in the PC's number format, so it is read back in it.
            if (!double.TryParse(model.OriginPointXScreen, NumberStyles.Float, CultureInfo.CurrentCulture, out double originX) ||
                !double.TryParse(model.OriginPointYScreen, NumberStyles.Float, CultureInfo.CurrentCulture, out double originY))
            {
                return;
            }

            MainWindow.mainWindow.TranslateEventsToOrigin(-originX, -originY);
            MainWindow.mainWindow.CloseMoveOrigin();
        }

        private void Accept_Click(object sender, RoutedEventArgs e)
        {
            Accept_F10();
        }
    }
}
