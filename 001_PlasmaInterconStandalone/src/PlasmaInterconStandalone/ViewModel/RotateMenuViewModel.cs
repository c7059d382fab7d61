using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The rotate menu: the range of events to copy (start and end event numbers), the centre to
    /// turn them about, and the angles of the copies: one at the start angle, then one every angle
    /// increment up to the end angle (counter-clockwise for positive angles). The centre is
    /// absolute, or after Abs Inc relative to where the rotate's event begins. A modified rotate
    /// shows its own values. AddData.AddRotateData builds the event from this menu.
    /// </summary>
    public class RotateMenuViewModel : MainViewModel
    {
        private readonly ScreenValues screenValues;
        private string _startEventScreen = "";
        private string _endEventScreen = "";
        private string _centerXScreen = "";
        private string _centerYScreen = "";
        private string _startAngleScreen = "";
        private string _angleIncrementScreen = "";
        private string _endAngleScreen = "";
        private bool _incremental;

        /// <summary>
        /// Opens the menu for the rotate at currEvent of data when modify is set, otherwise for a
        /// new rotate at the placeholder, centred where the event before it ends and making one
        /// copy at 90 degrees. A rotate keeps its centre in ArcCentX and ArcCentY, its start angle
        /// in Angle, its angle increment in ArcAngle and its end angle in Length.
        /// </summary>
        public RotateMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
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
                Data rotate = data[currEvent];
                StartEventScreen = rotate.StartEvent.ToString(CultureInfo.InvariantCulture);
                EndEventScreen = rotate.EndEvent.ToString(CultureInfo.InvariantCulture);
                CenterXScreen = screenValues.Show("CenterXScreen", rotate.ArcCentX);
                CenterYScreen = screenValues.Show("CenterYScreen", rotate.ArcCentY);
                StartAngleScreen = screenValues.Show("StartAngleScreen", rotate.Angle);
                AngleIncrementScreen = screenValues.Show("AngleIncrementScreen", rotate.ArcAngle);
                EndAngleScreen = screenValues.Show("EndAngleScreen", rotate.Length);
            }
            else
            {
                CenterXScreen = screenValues.Show("CenterXScreen", StartPoint.X);
                CenterYScreen = screenValues.Show("CenterYScreen", StartPoint.Y);
                StartAngleScreen = screenValues.Show("StartAngleScreen", 90);
                AngleIncrementScreen = screenValues.Show("AngleIncrementScreen", 90);
                EndAngleScreen = screenValues.Show("EndAngleScreen", 90);
            }
        }

        /// <summary>
        /// True when the menu edits an existing event rather than adding one.
        /// </summary>
        public bool Modify { get; }

        /// <summary>
        /// Where the rotate begins: the end of the event before it. Incremental centres are
        /// measured from here, and the first copy is reached by a rapid from here.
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
        /// Whether the centre boxes are relative to StartPoint.
        /// </summary>
        public bool Incremental
        {
            get { return _incremental; }
            private set
            {
                _incremental = value;
                OnPropertyChanged("Incremental");
                OnPropertyChanged("AbsIncText");
            }
        }

        /// <summary>
        /// "Absolute" or "Incremental", shown above the boxes.
        /// </summary>
        public string AbsIncText
        {
            get { return Incremental ? "Incremental" : "Absolute"; }
        }

        /// <summary>
        /// The centre in absolute coordinates; an empty box counts as the start point's
        /// coordinate.
        /// </summary>
        public Point Center
        {
            get
            {
                double offsetX = Incremental ? StartPoint.X : 0;
                double offsetY = Incremental ? StartPoint.Y : 0;
                return new Point(
                    screenValues.Read("CenterXScreen", CenterXScreen, Incremental ? 0 : StartPoint.X) + offsetX,
                    screenValues.Read("CenterYScreen", CenterYScreen, Incremental ? 0 : StartPoint.Y) + offsetY);
            }
        }

        /// <summary>
        /// The angle of the first copy in degrees; 0 when empty.
        /// </summary>
        public double StartAngle
        {
            get { return screenValues.Read("StartAngleScreen", StartAngleScreen, 0); }
        }

        /// <summary>
        /// The angle between one copy and the next in degrees; 0 (a single copy) when empty.
        /// </summary>
        public double AngleIncrement
        {
            get { return screenValues.Read("AngleIncrementScreen", AngleIncrementScreen, 0); }
        }

        /// <summary>
        /// The angle no copy goes beyond in degrees; the start angle when empty.
        /// </summary>
        public double EndAngle
        {
            get { return screenValues.Read("EndAngleScreen", EndAngleScreen, StartAngle); }
        }

        /// <summary>
        /// The angles of the copies: the start angle, then every angle increment on as long as the
        /// end angle is not passed (at most SubProgramCopies.MaxCopies). There is always the copy
        /// at the start angle; a zero increment, or one leading away from the end angle, makes
        /// only that one. Example: start 90, increment 90, end 270 gives 90, 180 and 270.
        /// </summary>
        public List<double> CopyAngles()
        {
            double start = StartAngle;
            double increment = AngleIncrement;
            double end = EndAngle;
            List<double> angles = new List<double> { start };
            if (increment == 0)
            {
                return angles;
            }
            double tolerance = 1e-9 * Math.Max(1, Math.Abs(end - start));
            for (int k = 1; angles.Count < SubProgramCopies.MaxCopies; k++)
            {
                double angle = start + (k * increment);
                if ((end - angle) * Math.Sign(increment) < -tolerance)
                {
                    break;
                }
                angles.Add(angle);
            }
            return angles;
        }

        /// <summary>
        /// The copies of the events StartEvent to EndEvent of data, one turned about Center by
        /// each of CopyAngles, following each other joined by rapids from StartPoint. The rotate
        /// itself, at ownEventNumber, is never copied.
        /// </summary>
        public List<Data> CreateCopies(List<Data> data, int ownEventNumber)
        {
            List<Data> source = SubProgramCopies.SourceEvents(data, StartEvent, EndEvent, ownEventNumber);
            if (source.Count == 0)
            {
                return new List<Data>();
            }
            Point center = Center;
            List<List<Data>> copies = CopyAngles()
                .Select(angle => source.Select(item => EventTransform.Rotate(item.Clone(), center, angle)).ToList())
                .ToList();
            return SubProgramCopies.Join(copies, StartPoint);
        }

        /// <summary>
        /// Switches the centre boxes between absolute and incremental, converting what they hold.
        /// </summary>
        public void AbsInc()
        {
            Point center = Center;
            Incremental = !Incremental;
            double offsetX = Incremental ? StartPoint.X : 0;
            double offsetY = Incremental ? StartPoint.Y : 0;
            CenterXScreen = screenValues.Show("CenterXScreen", center.X - offsetX);
            CenterYScreen = screenValues.Show("CenterYScreen", center.Y - offsetY);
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
        /// The centre's X, absolute or incremental.
        /// </summary>
        public string CenterXScreen
        {
            get { return _centerXScreen; }
            set
            {
                _centerXScreen = value;
                OnPropertyChanged("CenterXScreen");
            }
        }

        /// <summary>
        /// The centre's Y, absolute or incremental.
        /// </summary>
        public string CenterYScreen
        {
            get { return _centerYScreen; }
            set
            {
                _centerYScreen = value;
                OnPropertyChanged("CenterYScreen");
            }
        }

        /// <summary>
        /// The angle of the first copy in degrees.
        /// </summary>
        public string StartAngleScreen
        {
            get { return _startAngleScreen; }
            set
            {
                _startAngleScreen = value;
                OnPropertyChanged("StartAngleScreen");
            }
        }

        /// <summary>
        /// The angle between copies in degrees.
        /// </summary>
        public string AngleIncrementScreen
        {
            get { return _angleIncrementScreen; }
            set
            {
                _angleIncrementScreen = value;
                OnPropertyChanged("AngleIncrementScreen");
            }
        }

        /// <summary>
        /// The angle of the last copy in degrees.
        /// </summary>
        public string EndAngleScreen
        {
            get { return _endAngleScreen; }
            set
            {
                _endAngleScreen = value;
                OnPropertyChanged("EndAngleScreen");
            }
        }
    }
}
