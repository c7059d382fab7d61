using System;
using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// A menu for a straight move, the rapid and line menus: from the end of the event before it
    /// to an end point given either as X and Y (absolute, or incremental from the start) or as an
    /// angle and a length, with the rotary position given in degrees, minutes and seconds or in
    /// decimal degrees. Whichever of the two forms was typed last wins when CheckValues resolves
    /// the boxes. The derived menu names its end point, angle and length boxes and writes what
    /// they hold into endXScreen, endYScreen, angleScreen and lengthScreen.
    /// </summary>
    public abstract class StraightMoveMenuViewModel : MainViewModel
    {
        /// <summary>
        /// The number of decimals the boxes show.
        /// </summary>
        protected readonly int decimals;

        /// <summary>
        /// The text of the end X box.
        /// </summary>
        protected string endXScreen = "";

        /// <summary>
        /// The text of the end Y box.
        /// </summary>
        protected string endYScreen = "";

        /// <summary>
        /// The text of the angle box.
        /// </summary>
        protected string angleScreen = "";

        /// <summary>
        /// The text of the length box.
        /// </summary>
        protected string lengthScreen = "";

        /// <summary>
        /// Set when the angle or length box was typed in last, cleared when the X or Y box was.
        /// </summary>
        protected bool polarEntered;

        private readonly Point start;
        private readonly string endXName;
        private readonly string endYName;
        private readonly string angleName;
        private readonly string lengthName;
        private bool incremental;
        private bool decimalRotationEntered;
        private double shownAngle;
        private double shownLength;
        private readonly Dictionary<string, string> shown = new Dictionary<string, string>();
        private string _rotDegreesScreen = "";
        private string _rotMinutesScreen = "";
        private string _rotSecondsScreen = "";
        private string _rotDecDegreesScreen = "";

        /// <summary>
        /// Takes the end point and rotary position from data[currEvent] when modifying. A new move
        /// starts and ends where the event before its insert position ends, at that event's rotary
        /// position. endXName, endYName, angleName and lengthName are the names of the derived
        /// menu's end point, angle and length boxes.
        /// </summary>
        protected StraightMoveMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify, string endXName, string endYName, string angleName, string lengthName)
        {
            decimals = context.DecimalAccuracy;
            this.endXName = endXName;
            this.endYName = endYName;
            this.angleName = angleName;
            this.lengthName = lengthName;
            int index = EventStart.InsertIndex(currEvent, modify);
            start = HelperFunctions.SetCurr(data, index);

            if (modify)
            {
                EndX = data[currEvent].EndX;
                EndY = data[currEvent].EndY;
                RotDecDegrees = data[currEvent].RotDecDegrees;
            }
            else
            {
                EndX = start.X;
                EndY = start.Y;
                RotDecDegrees = HelperFunctions.GetPreviousRotationalValue(data, index);
            }
        }

        /// <summary>
        /// The absolute end X that CheckValues resolved.
        /// </summary>
        public double EndX { get; private set; }

        /// <summary>
        /// The absolute end Y that CheckValues resolved.
        /// </summary>
        public double EndY { get; private set; }

        /// <summary>
        /// The rotary position in decimal degrees that CheckValues resolved.
        /// </summary>
        public double RotDecDegrees { get; private set; }

        /// <summary>
        /// Tells whether the end X and Y boxes are absolute or incremental from the start point.
        /// </summary>
        public string AbsIncText
        {
            get { return incremental ? "Incremental" : "Absolute"; }
        }

        /// <summary>
        /// Resolves the boxes into the end point, the rotary position and the derived menu's other
        /// values (ReadOtherValues), and writes the resolved values back into every box. The angle
        /// and length win over X and Y when one of them was typed last, and the decimal degrees
        /// over the degrees, minutes and seconds. A box not typed in keeps the exact value it shows
        /// rounded; blank or unreadable boxes count as 0.
        /// </summary>
        public void CheckValues()
        {
            double angle = shownAngle;
            double length = shownLength;
            if (polarEntered)
            {
                if (Typed(angleName, angleScreen))
                {
                    angle = ScreenValue.Parse(angleScreen, 0);
                }
                if (Typed(lengthName, lengthScreen))
                {
                    length = ScreenValue.Parse(lengthScreen, 0);
                }
                EndX = start.X + (length * Math.Cos(Geometry.Radians(angle)));
                EndY = start.Y + (length * Math.Sin(Geometry.Radians(angle)));
            }
            else
            {
                ReadEndPoint();
                Point end = new Point(EndX, EndY);
                angle = Geometry.Angle(1, start, end);
                length = Geometry.LineLength(start, end);
            }

            if (decimalRotationEntered)
            {
                if (Typed("RotDecDegreesScreen", _rotDecDegreesScreen))
                {
                    RotDecDegrees = ScreenValue.Parse(_rotDecDegreesScreen, 0);
                }
            }
            else if (Typed("RotDegreesScreen", _rotDegreesScreen) || Typed("RotMinutesScreen", _rotMinutesScreen) || Typed("RotSecondsScreen", _rotSecondsScreen))
            {
                RotDecDegrees = ScreenValue.ToDecimalDegrees(ScreenValue.Parse(_rotDegreesScreen, 0), ScreenValue.Parse(_rotMinutesScreen, 0), ScreenValue.Parse(_rotSecondsScreen, 0));
            }

            ReadOtherValues();
            ShowValues(angle, length);
        }

        /// <summary>
        /// Switches the end X and Y boxes between absolute and incremental, keeping the end point
        /// they hold, typed or shown.
        /// </summary>
        public void AbsInc()
        {
            ReadEndPoint();
            incremental = !incremental;
            ShowEndXY();
            OnPropertyChanged("AbsIncText");
        }

        /// <summary>
        /// Takes what was typed into the end X and Y boxes into EndX and EndY.
        /// </summary>
        private void ReadEndPoint()
        {
            if (Typed(endXName, endXScreen))
            {
                double x = ScreenValue.Parse(endXScreen, 0);
                EndX = incremental ? start.X + x : x;
            }
            if (Typed(endYName, endYScreen))
            {
                double y = ScreenValue.Parse(endYScreen, 0);
                EndY = incremental ? start.Y + y : y;
            }
        }

        /// <summary>
        /// The whole degrees of the rotary position.
        /// </summary>
        public string RotDegreesScreen
        {
            get { return _rotDegreesScreen; }
            set
            {
                _rotDegreesScreen = value;
                decimalRotationEntered = false;
                OnPropertyChanged("RotDegreesScreen");
            }
        }

        /// <summary>
        /// The minutes of the rotary position.
        /// </summary>
        public string RotMinutesScreen
        {
            get { return _rotMinutesScreen; }
            set
            {
                _rotMinutesScreen = value;
                decimalRotationEntered = false;
                OnPropertyChanged("RotMinutesScreen");
            }
        }

        /// <summary>
        /// The seconds of the rotary position.
        /// </summary>
        public string RotSecondsScreen
        {
            get { return _rotSecondsScreen; }
            set
            {
                _rotSecondsScreen = value;
                decimalRotationEntered = false;
                OnPropertyChanged("RotSecondsScreen");
            }
        }

        /// <summary>
        /// The rotary position in decimal degrees.
        /// </summary>
        public string RotDecDegreesScreen
        {
            get { return _rotDecDegreesScreen; }
            set
            {
                _rotDecDegreesScreen = value;
                decimalRotationEntered = true;
                OnPropertyChanged("RotDecDegreesScreen");
            }
        }

        /// <summary>
        /// Resolves the derived menu's boxes other than the end point and the rotary position;
        /// CheckValues calls it after resolving those.
        /// </summary>
        protected virtual void ReadOtherValues()
        {
        }

        /// <summary>
        /// Writes every box, given the angle and length of the end point, without counting as
        /// typing (see ShowEndPoint and ShowRotation).
        /// </summary>
        protected abstract void ShowValues(double angle, double length);

        /// <summary>
        /// Writes every box from the values as they stand, with the angle and length from the
        /// start to the end point.
        /// </summary>
        protected void ShowAllValues()
        {
            Point end = new Point(EndX, EndY);
            ShowValues(Geometry.Angle(1, start, end), Geometry.LineLength(start, end));
        }

        /// <summary>
        /// Writes the end point (in the current mode), the angle and the length into their boxes.
        /// </summary>
        protected void ShowEndPoint(double angle, double length)
        {
            shownAngle = angle;
            shownLength = length;
            ShowEndXY();
            SetScreen(ref angleScreen, ScreenValue.Format(angle, decimals), angleName);
            SetScreen(ref lengthScreen, ScreenValue.Format(length, decimals), lengthName);
        }

        /// <summary>
        /// Writes the end point, in the current mode, into the end X and Y boxes.
        /// </summary>
        private void ShowEndXY()
        {
            SetScreen(ref endXScreen, ScreenValue.Format(incremental ? EndX - start.X : EndX, decimals), endXName);
            SetScreen(ref endYScreen, ScreenValue.Format(incremental ? EndY - start.Y : EndY, decimals), endYName);
        }

        /// <summary>
        /// Writes the rotary position into its boxes.
        /// </summary>
        protected void ShowRotation()
        {
            ScreenValue.ToDegreesMinutesSeconds(RotDecDegrees, decimals, out double degrees, out double minutes, out double seconds);
            SetScreen(ref _rotDegreesScreen, ScreenValue.Format(degrees, 0), "RotDegreesScreen");
            SetScreen(ref _rotMinutesScreen, ScreenValue.Format(minutes, 0), "RotMinutesScreen");
            SetScreen(ref _rotSecondsScreen, ScreenValue.Format(seconds, decimals), "RotSecondsScreen");
            SetScreen(ref _rotDecDegreesScreen, ScreenValue.Format(RotDecDegrees, decimals), "RotDecDegreesScreen");
        }

        /// <summary>
        /// True when the box no longer holds what the menu last wrote into it.
        /// </summary>
        protected bool Typed(string propertyName, string text)
        {
            return !shown.TryGetValue(propertyName, out string shownText) || shownText != text;
        }

        /// <summary>
        /// Writes value into the box propertyName, whose text is field, without counting as typing.
        /// </summary>
        protected void SetScreen(ref string field, string value, string propertyName)
        {
            field = value;
            shown[propertyName] = value;
            OnPropertyChanged(propertyName);
        }
    }
}
