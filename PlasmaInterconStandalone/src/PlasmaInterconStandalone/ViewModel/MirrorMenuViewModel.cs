using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The mirror menu: the range of events to copy (start and end event numbers) and the line to
    /// mirror them about, given by a point on it (the X and Y offsets) and its angle from +X in
    /// degrees. An angle of 90 (a new mirror's) mirrors about the vertical line at the X offset,
    /// an angle of 0 about the horizontal line at the Y offset. A modified mirror shows its own
    /// values. AddData.AddMirrorData builds the event from this menu.
    /// </summary>
    public class MirrorMenuViewModel : CopyMenuViewModel
    {
        private string _xOffsetScreen = "";
        private string _yOffsetScreen = "";
        private string _angleScreen = "";

        /// <summary>
        /// Opens the menu for the mirror at currEvent of data when modify is set, otherwise for a
        /// new mirror about the line X = 0. A mirror keeps the point of its line in ArcCentX and
        /// ArcCentY and the line's angle in Angle.
        /// </summary>
        public MirrorMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context, data, currEvent, modify)
        {
            if (modify)
            {
                Data mirror = data[currEvent];
                XOffsetScreen = screenValues.Show("XOffsetScreen", mirror.ArcCentX);
                YOffsetScreen = screenValues.Show("YOffsetScreen", mirror.ArcCentY);
                AngleScreen = screenValues.Show("AngleScreen", mirror.Angle);
            }
            else
            {
                XOffsetScreen = screenValues.Show("XOffsetScreen", 0);
                YOffsetScreen = screenValues.Show("YOffsetScreen", 0);
                AngleScreen = screenValues.Show("AngleScreen", 90);
            }
        }

        /// <summary>
        /// The point the mirror line passes through; an empty box counts as 0.
        /// </summary>
        public Point LinePoint
        {
            get
            {
                return new Point(screenValues.Read("XOffsetScreen", XOffsetScreen, 0), screenValues.Read("YOffsetScreen", YOffsetScreen, 0));
            }
        }

        /// <summary>
        /// The mirror line's angle from +X in degrees; 90 (vertical) when empty.
        /// </summary>
        public double LineAngle
        {
            get { return screenValues.Read("AngleScreen", AngleScreen, 90); }
        }

        /// <summary>
        /// The one copy of source, mirrored about the line through LinePoint at LineAngle.
        /// </summary>
        protected override List<List<Data>> MakeCopies(List<Data> source)
        {
            Point linePoint = LinePoint;
            double lineAngle = LineAngle;
            List<Data> copy = source.Select(item => EventTransform.Mirror(item.Clone(), linePoint, lineAngle)).ToList();
            return new List<List<Data>> { copy };
        }

        /// <summary>
        /// The X of a point on the mirror line.
        /// </summary>
        public string XOffsetScreen
        {
            get { return _xOffsetScreen; }
            set
            {
                _xOffsetScreen = value;
                OnPropertyChanged("XOffsetScreen");
            }
        }

        /// <summary>
        /// The Y of a point on the mirror line.
        /// </summary>
        public string YOffsetScreen
        {
            get { return _yOffsetScreen; }
            set
            {
                _yOffsetScreen = value;
                OnPropertyChanged("YOffsetScreen");
            }
        }

        /// <summary>
        /// The mirror line's angle from +X in degrees.
        /// </summary>
        public string AngleScreen
        {
            get { return _angleScreen; }
            set
            {
                _angleScreen = value;
                OnPropertyChanged("AngleScreen");
            }
        }
    }
}
