using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The line menu: a cut from the end of the event before it to an end point given either as X
    /// and Y (absolute, or incremental from the start) or as an angle and a length, with its
    /// connecting radius, lead-in and lead-out lengths, rotary position (degrees, minutes and
    /// seconds or decimal degrees) and feedrate override. Whichever form of the end point and of
    /// the rotary position was typed last wins when CheckValues resolves the boxes.
    /// </summary>
    public class LineMenuViewModel : MainViewModel
    {
        private readonly int decimals;
        private readonly Point start;
        private bool incremental;
        private bool polarEntered;
        private bool decimalRotationEntered;
        private double shownAngle;
        private double shownLength;
        private readonly Dictionary<string, string> shown = new Dictionary<string, string>();
        private string _lineEndXScreen = "";
        private string _lineEndYScreen = "";
        private string _lineAngleScreen = "";
        private string _lineLengthScreen = "";
        private string _lineConnectRadiusScreen = "";
        private string _leadInLengthOrRadiusScreen = "";
        private string _leadOutLengthOrRadiusScreen = "";
        private string _rotDegreesScreen = "";
        private string _rotMinutesScreen = "";
        private string _rotSecondsScreen = "";
        private string _rotDecDegreesScreen = "";
        private string _feedrateOverridePercentScreen = "";

        /// <summary>
        /// Fills the boxes from data[currEvent] when modifying. A new line starts and ends where the
        /// event before its insert position ends, with that event's rotary position and the
        /// feedrate override of the cut before it.
        /// </summary>
        public LineMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
        {
            decimals = context.DecimalAccuracy;
            // The same position StoreInDataSet inserts a new event at: after the current event at
            // the top of the list or when inserting from the header, otherwise in its place.
            int index = modify ? currEvent : (currEvent == 0 || MainWindow.insertingFromHeader ? currEvent + 1 : currEvent);
            start = HelperFunctions.SetCurr(data, index);

            if (modify)
            {
                Data line = data[currEvent];
                EndX = line.EndX;
                EndY = line.EndY;
                ConnectRadius = line.ConnRad;
                LeadInLength = line.LeadInLengthOrRadius;
                LeadOutLength = line.LeadOutLengthOrRadius;
                RotDecDegrees = line.RotDecDegrees;
                FeedrateOverridePercentage = line.FeedrateOverridePercentage;
            }
            else
            {
                EndX = start.X;
                EndY = start.Y;
                RotDecDegrees = HelperFunctions.GetPreviousRotationalValue(data, index);
                FeedrateOverridePercentage = ScreenValue.Parse(HelperFunctions.GetLastFeedrateOverridePercentage(data, index), 100);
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
        /// The connecting radius that CheckValues resolved (0 for none).
        /// </summary>
        public double ConnectRadius { get; private set; }

        /// <summary>
        /// The lead-in length that CheckValues resolved (0 for none).
        /// </summary>
        public double LeadInLength { get; private set; }

        /// <summary>
        /// The lead-out length that CheckValues resolved (0 for none).
        /// </summary>
        public double LeadOutLength { get; private set; }

        /// <summary>
        /// The rotary position in decimal degrees that CheckValues resolved.
        /// </summary>
        public double RotDecDegrees { get; private set; }

        /// <summary>
        /// The feedrate override in percent that CheckValues resolved.
        /// </summary>
        public double FeedrateOverridePercentage { get; private set; }

        /// <summary>
        /// Tells whether the end X and Y boxes are absolute or incremental from the start point.
        /// </summary>
        public string AbsIncText
        {
            get { return incremental ? "Incremental" : "Absolute"; }
        }

        /// <summary>
        /// Resolves the boxes into the end point, the radius and lead lengths, the rotary position
        /// and the feedrate override, and writes the resolved values back into every box. The
        /// angle and length win over X and Y when one of them was typed last, and the decimal
        /// degrees over the degrees, minutes and seconds. A box not typed in keeps the exact value
        /// it shows rounded. Blank or unreadable boxes count as 0, negative radius and lead
        /// lengths as 0, and a feedrate override that is blank, unreadable or not above 0 as 100.
        /// </summary>
        public void CheckValues()
        {
            double angle = shownAngle;
            double length = shownLength;
            if (polarEntered)
            {
                if (Typed("LineAngleScreen", _lineAngleScreen))
                {
                    angle = ScreenValue.Parse(_lineAngleScreen, 0);
                }
                if (Typed("LineLengthScreen", _lineLengthScreen))
                {
                    length = ScreenValue.Parse(_lineLengthScreen, 0);
                }
                EndX = start.X + (length * Math.Cos(Geometry.Radians(angle)));
                EndY = start.Y + (length * Math.Sin(Geometry.Radians(angle)));
            }
            else
            {
                if (Typed("LineEndXScreen", _lineEndXScreen))
                {
                    double x = ScreenValue.Parse(_lineEndXScreen, 0);
                    EndX = incremental ? start.X + x : x;
                }
                if (Typed("LineEndYScreen", _lineEndYScreen))
                {
                    double y = ScreenValue.Parse(_lineEndYScreen, 0);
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

            if (Typed("LineConnectRadiusScreen", _lineConnectRadiusScreen))
            {
                ConnectRadius = Math.Max(0, ScreenValue.Parse(_lineConnectRadiusScreen, 0));
            }
            if (Typed("LeadInLengthOrRadiusScreen", _leadInLengthOrRadiusScreen))
            {
                LeadInLength = Math.Max(0, ScreenValue.Parse(_leadInLengthOrRadiusScreen, 0));
            }
            if (Typed("LeadOutLengthOrRadiusScreen", _leadOutLengthOrRadiusScreen))
            {
                LeadOutLength = Math.Max(0, ScreenValue.Parse(_leadOutLengthOrRadiusScreen, 0));
            }
            if (Typed("FeedrateOverridePercentScreen", _feedrateOverridePercentScreen))
            {
                FeedrateOverridePercentage = ScreenValue.Parse(_feedrateOverridePercentScreen, 100);
                if (FeedrateOverridePercentage <= 0)
                {
                    FeedrateOverridePercentage = 100;
                }
            }

            ShowValues(angle, length);
        }

        /// <summary>
        /// Switches the end X and Y boxes between absolute and incremental, converting what they
        /// hold so that they still show the same point.
        /// </summary>
        public void AbsInc()
        {
            bool haveX = ScreenValue.TryParse(_lineEndXScreen, out double x);
            bool haveY = ScreenValue.TryParse(_lineEndYScreen, out double y);
            incremental = !incremental;
            if (haveX)
            {
                SetScreen(ref _lineEndXScreen, ScreenValue.Format(incremental ? x - start.X : x + start.X, decimals), "LineEndXScreen");
            }
            if (haveY)
            {
                SetScreen(ref _lineEndYScreen, ScreenValue.Format(incremental ? y - start.Y : y + start.Y, decimals), "LineEndYScreen");
            }
            OnPropertyChanged("AbsIncText");
        }

        /// <summary>
        /// The end X, absolute or incremental as AbsIncText tells.
        /// </summary>
        public string LineEndXScreen
        {
            get { return _lineEndXScreen; }
            set
            {
                _lineEndXScreen = value;
                polarEntered = false;
                OnPropertyChanged("LineEndXScreen");
            }
        }

        /// <summary>
        /// The end Y, absolute or incremental as AbsIncText tells.
        /// </summary>
        public string LineEndYScreen
        {
            get { return _lineEndYScreen; }
            set
            {
                _lineEndYScreen = value;
                polarEntered = false;
                OnPropertyChanged("LineEndYScreen");
            }
        }

        /// <summary>
        /// The direction from the start point in degrees, counter-clockwise from +X.
        /// </summary>
        public string LineAngleScreen
        {
            get { return _lineAngleScreen; }
            set
            {
                _lineAngleScreen = value;
                polarEntered = true;
                OnPropertyChanged("LineAngleScreen");
            }
        }

        /// <summary>
        /// The length of the line.
        /// </summary>
        public string LineLengthScreen
        {
            get { return _lineLengthScreen; }
            set
            {
                _lineLengthScreen = value;
                polarEntered = true;
                OnPropertyChanged("LineLengthScreen");
            }
        }

        /// <summary>
        /// The connecting radius at the line's end, turning it into a perpendicular lead-out.
        /// </summary>
        public string LineConnectRadiusScreen
        {
            get { return _lineConnectRadiusScreen; }
            set
            {
                _lineConnectRadiusScreen = value;
                OnPropertyChanged("LineConnectRadiusScreen");
            }
        }

        /// <summary>
        /// The length (or radius, for an arc lead) of the lead-in.
        /// </summary>
        public string LeadInLengthOrRadiusScreen
        {
            get { return _leadInLengthOrRadiusScreen; }
            set
            {
                _leadInLengthOrRadiusScreen = value;
                OnPropertyChanged("LeadInLengthOrRadiusScreen");
            }
        }

        /// <summary>
        /// The length (or radius, for an arc lead) of the lead-out.
        /// </summary>
        public string LeadOutLengthOrRadiusScreen
        {
            get { return _leadOutLengthOrRadiusScreen; }
            set
            {
                _leadOutLengthOrRadiusScreen = value;
                OnPropertyChanged("LeadOutLengthOrRadiusScreen");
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
        /// The feedrate override in percent of the programmed feedrate.
        /// </summary>
        public string FeedrateOverridePercentScreen
        {
            get { return _feedrateOverridePercentScreen; }
            set
            {
                _feedrateOverridePercentScreen = value;
                OnPropertyChanged("FeedrateOverridePercentScreen");
            }
        }

        /// <summary>
        /// Writes the end point (in the current mode), the angle, the length and the other values
        /// into the boxes, without counting as typing.
        /// </summary>
        private void ShowValues(double angle, double length)
        {
            shownAngle = angle;
            shownLength = length;
            SetScreen(ref _lineEndXScreen, ScreenValue.Format(incremental ? EndX - start.X : EndX, decimals), "LineEndXScreen");
            SetScreen(ref _lineEndYScreen, ScreenValue.Format(incremental ? EndY - start.Y : EndY, decimals), "LineEndYScreen");
            SetScreen(ref _lineAngleScreen, ScreenValue.Format(angle, decimals), "LineAngleScreen");
            SetScreen(ref _lineLengthScreen, ScreenValue.Format(length, decimals), "LineLengthScreen");
            SetScreen(ref _lineConnectRadiusScreen, ScreenValue.Format(ConnectRadius, decimals), "LineConnectRadiusScreen");
            SetScreen(ref _leadInLengthOrRadiusScreen, ScreenValue.Format(LeadInLength, decimals), "LeadInLengthOrRadiusScreen");
            SetScreen(ref _leadOutLengthOrRadiusScreen, ScreenValue.Format(LeadOutLength, decimals), "LeadOutLengthOrRadiusScreen");

            ScreenValue.ToDegreesMinutesSeconds(RotDecDegrees, decimals, out double degrees, out double minutes, out double seconds);
            SetScreen(ref _rotDegreesScreen, ScreenValue.Format(degrees, 0), "RotDegreesScreen");
            SetScreen(ref _rotMinutesScreen, ScreenValue.Format(minutes, 0), "RotMinutesScreen");
            SetScreen(ref _rotSecondsScreen, ScreenValue.Format(seconds, decimals), "RotSecondsScreen");
            SetScreen(ref _rotDecDegreesScreen, ScreenValue.Format(RotDecDegrees, decimals), "RotDecDegreesScreen");
            SetScreen(ref _feedrateOverridePercentScreen, FeedrateOverridePercentage.ToString(CultureInfo.InvariantCulture), "FeedrateOverridePercentScreen");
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
