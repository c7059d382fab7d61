using System.Collections.Generic;
using System.Globalization;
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
    public class MirrorMenuViewModel : MainViewModel
    {
        private readonly ScreenValues screenValues;
        private string _startEventScreen = "";
        private string _endEventScreen = "";
        private string _xOffsetScreen = "";
        private string _yOffsetScreen = "";
        private string _angleScreen = "";

        /// <summary>
        /// Opens the menu for the mirror at currEvent of data when modify is set, otherwise for a
        /// new mirror about the line X = 0. A mirror keeps the point of its line in ArcCentX and
        /// ArcCentY and the line's angle in Angle.
        /// </summary>
        public MirrorMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
        {
            centroidBlueColor = context.centroidBlueColor;
            centroidWhiteColor = context.centroidWhiteColor;
            centroidYellowColor = context.centroidYellowColor;
            fontFam = context.fontFam;
            FontSizeLarge = context.FontSizeLarge;
            DecimalAccuracy = context.DecimalAccuracy;
            screenValues = new ScreenValues(context.DecimalAccuracy);

            Modify = modify;
            StartPoint = EventStart.StartPoint(data, currEvent, modify);

            if (modify)
            {
                Data mirror = data[currEvent];
                StartEventScreen = mirror.StartEvent.ToString(CultureInfo.InvariantCulture);
                EndEventScreen = mirror.EndEvent.ToString(CultureInfo.InvariantCulture);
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
        /// True when the menu edits an existing event rather than adding one.
        /// </summary>
        public bool Modify { get; }

        /// <summary>
        /// Where the mirror begins: the end of the event before it. The copy is reached by a rapid
        /// from here.
        /// </summary>
        public Point StartPoint { get; }

        /// <summary>
        /// The number of the first event to copy; 0 when the box is empty or holds no number.
        /// </summary>
        public int StartEvent { get; set; }

        /// <summary>
        /// The number of the last event to copy; 0 when the box is empty or holds no number.
        /// </summary>
        public int EndEvent { get; set; }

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
        /// The mirrored copy of the events StartEvent to EndEvent of data, reached by a rapid from
        /// StartPoint. The mirror itself, at ownEventNumber, is never copied.
        /// </summary>
        public List<Data> CreateCopies(List<Data> data, int ownEventNumber)
        {
            List<Data> source = SubProgramCopies.SourceEvents(data, StartEvent, EndEvent, ownEventNumber);
            if (source.Count == 0)
            {
                return new List<Data>();
            }
            Point linePoint = LinePoint;
            double lineAngle = LineAngle;
            List<Data> copy = source.Select(item => EventTransform.Mirror(item.Clone(), linePoint, lineAngle)).ToList();
            return SubProgramCopies.Join(new List<List<Data>> { copy }, StartPoint);
        }

        /// <summary>
        /// The first event to copy; setting it sets StartEvent.
        /// </summary>
        public string StartEventScreen
        {
            get { return _startEventScreen; }
            set
            {
                _startEventScreen = value;
                StartEvent = RepeatMenuViewModel.ReadEventNumber(value);
                OnPropertyChanged("StartEventScreen");
            }
        }

        /// <summary>
        /// The last event to copy; setting it sets EndEvent.
        /// </summary>
        public string EndEventScreen
        {
            get { return _endEventScreen; }
            set
            {
                _endEventScreen = value;
                EndEvent = RepeatMenuViewModel.ReadEventNumber(value);
                OnPropertyChanged("EndEventScreen");
            }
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
