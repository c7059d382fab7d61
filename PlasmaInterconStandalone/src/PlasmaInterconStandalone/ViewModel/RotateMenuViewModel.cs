using System;
using System.Collections.Generic;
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
    public class RotateMenuViewModel : CopyMenuViewModel
    {
        private string _centerXScreen = "";
        private string _centerYScreen = "";
        private string _startAngleScreen = "";
        private string _angleIncrementScreen = "";
        private string _endAngleScreen = "";

        /// <summary>
        /// Opens the menu for the rotate at currEvent of data when modify is set, otherwise for a
        /// new rotate at the placeholder, centred where the event before it ends and making one
        /// copy at 90 degrees. A rotate keeps its centre in ArcCentX and ArcCentY, its start angle
        /// in Angle, its angle increment in ArcAngle and its end angle in Length.
        /// </summary>
        public RotateMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context, data, currEvent, modify)
        {
            if (modify)
            {
                Data rotate = data[currEvent];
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
        /// The centre in absolute coordinates; an empty box counts as the start point's
        /// coordinate.
        /// </summary>
        public Point Center
        {
            get { return ReadPosition("CenterXScreen", CenterXScreen, "CenterYScreen", CenterYScreen); }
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
        /// The copies of source, one turned about Center by each of CopyAngles.
        /// </summary>
        protected override List<List<Data>> MakeCopies(List<Data> source)
        {
            Point center = Center;
            return CopyAngles()
                .Select(angle => source.Select(item => EventTransform.Rotate(item.Clone(), center, angle)).ToList())
                .ToList();
        }

        /// <summary>
        /// Switches the centre boxes between absolute and incremental, converting what they hold.
        /// </summary>
        public void AbsInc()
        {
            Point center = Center;
            Incremental = !Incremental;
            (CenterXScreen, CenterYScreen) = ShowPosition("CenterXScreen", "CenterYScreen", center);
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
