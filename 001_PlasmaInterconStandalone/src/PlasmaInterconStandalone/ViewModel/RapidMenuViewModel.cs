using System;
using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The rapid menu: a rapid traverse from the end of the event before it to an end point given
    /// either as X and Y (absolute, or incremental from the start) or as an angle and a length,
    /// with the rotary position given in degrees, minutes and seconds or in decimal degrees.
    /// Whichever of the two forms was typed last wins when CheckValues resolves the boxes.
    /// </summary>
    public class RapidMenuViewModel : MainViewModel
    {
        private readonly int decimals;
        private readonly Point start;
        private bool incremental;
        private bool polarEntered;
        private bool decimalRotationEntered;
        private double shownAngle;
        private double shownLength;
        private readonly Dictionary<string, string> shown = new Dictionary<string, string>();
        private string _rapidEndXScreen = "";
        private string _rapidEndYScreen = "";
        private string _rapidAngScreen = "";
        private string _rapidLengthScreen = "";
        private string _rotDegreesScreen = "";
        private string _rotMinutesScreen = "";
        private string _rotSecondsScreen = "";
        private string _rotDecDegreesScreen = "";

        /// <summary>
        /// Fills the boxes from data[currEvent] when modifying. A new rapid starts and ends where the
        /// event before its insert position ends, at that event's rotary position.
        /// </summary>
        public RapidMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
        {
            decimals = context.DecimalAccuracy;
            // The same position StoreInDataSet inserts a new event at: after the current event at
            // the top of the list or when inserting from the header, otherwise in its place.
            int index = modify ? currEvent : (currEvent == 0 || MainWindow.insertingFromHeader ? currEvent + 1 : currEvent);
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

            Point end = new Point(EndX, EndY);
            ShowValues(Geometry.Angle(1, start, end), Geometry.LineLength(start, end));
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
        /// Resolves the boxes into the end point and the rotary position, and writes the resolved
        /// values back into every box. The angle and length win over X and Y when one of them was
        /// typed last, and the decimal degrees over the degrees, minutes and seconds. A box not
        /// typed in keeps the exact value it shows rounded; blank or unreadable boxes count as 0.
        /// </summary>
        public void CheckValues()
        {
            double angle = shownAngle;
            double length = shownLength;
            if (polarEntered)
            {
                if (Typed("RapidAngScreen", _rapidAngScreen))
                {
                    angle = ScreenValue.Parse(_rapidAngScreen, 0);
                }
                if (Typed("RapidLengthScreen", _rapidLengthScreen))
                {
                    length = ScreenValue.Parse(_rapidLengthScreen, 0);
                }
                EndX = start.X + (length * Math.Cos(Geometry.Radians(angle)));
                EndY = start.Y + (length * Math.Sin(Geometry.Radians(angle)));
            }
            else
            {
                if (Typed("RapidEndXScreen", _rapidEndXScreen))
                {
                    double x = ScreenValue.Parse(_rapidEndXScreen, 0);
                    EndX = incremental ? start.X + x : x;
                }
                if (Typed("RapidEndYScreen", _rapidEndYScreen))
                {
                    double y = ScreenValue.Parse(_rapidEndYScreen, 0);
                    EndY = incremental ? start.Y + y : y;
                }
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

            ShowValues(angle, length);
        }

        /// <summary>
        /// Switches the end X and Y boxes between absolute and incremental, converting what they
        /// hold so that they still show the same point.
        /// </summary>
        public void AbsInc()
        {
            bool haveX = ScreenValue.TryParse(_rapidEndXScreen, out double x);
            bool haveY = ScreenValue.TryParse(_rapidEndYScreen, out double y);
            incremental = !incremental;
            if (haveX)
            {
                SetScreen(ref _rapidEndXScreen, ScreenValue.Format(incremental ? x - start.X : x + start.X, decimals), "RapidEndXScreen");
            }
            if (haveY)
            {
                SetScreen(ref _rapidEndYScreen, ScreenValue.Format(incremental ? y - start.Y : y + start.Y, decimals), "RapidEndYScreen");
            }
            OnPropertyChanged("AbsIncText");
        }

        /// <summary>
        /// The end X, absolute or incremental as AbsIncText tells.
        /// </summary>
        public string RapidEndXScreen
        {
            get { return _rapidEndXScreen; }
            set
            {
                _rapidEndXScreen = value;
                polarEntered = false;
                OnPropertyChanged("RapidEndXScreen");
            }
        }

        /// <summary>
        /// The end Y, absolute or incremental as AbsIncText tells.
        /// </summary>
        public string RapidEndYScreen
        {
            get { return _rapidEndYScreen; }
            set
            {
                _rapidEndYScreen = value;
                polarEntered = false;
                OnPropertyChanged("RapidEndYScreen");
            }
        }

        /// <summary>
        /// The direction from the start point in degrees, counter-clockwise from +X.
        /// </summary>
        public string RapidAngScreen
        {
            get { return _rapidAngScreen; }
            set
            {
                _rapidAngScreen = value;
                polarEntered = true;
                OnPropertyChanged("RapidAngScreen");
            }
        }

        /// <summary>
        /// The distance from the start point.
        /// </summary>
        public string RapidLengthScreen
        {
            get { return _rapidLengthScreen; }
            set
            {
                _rapidLengthScreen = value;
                polarEntered = true;
                OnPropertyChanged("RapidLengthScreen");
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
        /// Writes the end point (in the current mode), the angle, the length and the rotary
        /// position into the boxes, without counting as typing.
        /// </summary>
        private void ShowValues(double angle, double length)
        {
            shownAngle = angle;
            shownLength = length;
            SetScreen(ref _rapidEndXScreen, ScreenValue.Format(incremental ? EndX - start.X : EndX, decimals), "RapidEndXScreen");
            SetScreen(ref _rapidEndYScreen, ScreenValue.Format(incremental ? EndY - start.Y : EndY, decimals), "RapidEndYScreen");
            SetScreen(ref _rapidAngScreen, ScreenValue.Format(angle, decimals), "RapidAngScreen");
            SetScreen(ref _rapidLengthScreen, ScreenValue.Format(length, decimals), "RapidLengthScreen");

            ScreenValue.ToDegreesMinutesSeconds(RotDecDegrees, decimals, out double degrees, out double minutes, out double seconds);
            SetScreen(ref _rotDegreesScreen, ScreenValue.Format(degrees, 0), "RotDegreesScreen");
            SetScreen(ref _rotMinutesScreen, ScreenValue.Format(minutes, 0), "RotMinutesScreen");
            SetScreen(ref _rotSecondsScreen, ScreenValue.Format(seconds, decimals), "RotSecondsScreen");
            SetScreen(ref _rotDecDegreesScreen, ScreenValue.Format(RotDecDegrees, decimals), "RotDecDegreesScreen");
        }

        /// <summary>
        /// True when the box no longer holds what the menu last wrote into it.
        /// </summary>
        private bool Typed(string propertyName, string text)
        {
            return !shown.TryGetValue(propertyName, out string shownText) || shownText != text;
        }

        private void SetScreen(ref string field, string value, string propertyName)
        {
            field = value;
            shown[propertyName] = value;
            OnPropertyChanged(propertyName);
        }
    }
}
