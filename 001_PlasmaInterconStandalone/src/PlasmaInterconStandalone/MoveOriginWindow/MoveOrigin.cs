using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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
        /// Moves every event by minus the picked origin, keeping the old job for undo, redraws the
        /// graph and closes the window. Values that are not numbers leave the job as it is.
        /// </summary>
        public void Accept_F10()
        {
            if (!double.TryParse(model.OriginPointXScreen, NumberStyles.Float, CultureInfo.InvariantCulture, out double originX) ||
                !double.TryParse(model.OriginPointYScreen, NumberStyles.Float, CultureInfo.InvariantCulture, out double originY))
            {
                return;
            }

            MainWindow window = MainWindow.mainWindow;
            List<Data> events = window.Context.DataSet.ToList();
            MainWindow.editor.SaveState(events.Select(item => item.Clone()).ToList());

            // The placeholder row is the window's own object, found by reference, so it stays as
            // it is; every other event is replaced by its moved copy.
            List<Data> moved = HelperFunctions.TranslateEvents(events.Where(item => item.Type != Data.Shape.Placeholder).ToList(), -originX, -originY);
            int next = 0;
            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].Type != Data.Shape.Placeholder)
                {
                    window.Context.DataSet[i] = moved[next++];
                }
            }

            window.GraphGrid.Children.Clear();
            window.grapher = new Grapher(ref window.context, window.Context.DataSet.ToList());
            window.grapher.UpdateGraph(ref window.scaleFactor, ref window.scaleLeftRight, ref window.scaleUpDown);
            window.CloseMoveOrigin();
        }

        private void Accept_Click(object sender, RoutedEventArgs e)
        {
            Accept_F10();
        }
    }
}
