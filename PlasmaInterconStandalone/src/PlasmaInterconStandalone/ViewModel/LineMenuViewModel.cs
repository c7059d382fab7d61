using System;
using System.Collections.Generic;
using System.Globalization;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The line menu: a cut from the end of the event before it to an end point given either as X
    /// and Y (absolute, or incremental from the start) or as an angle and a length, with its
    /// connecting radius, lead-in and lead-out lengths, rotary position (degrees, minutes and
    /// seconds or decimal degrees) and feedrate override. Whichever form of the end point and of
    /// the rotary position was typed last wins when CheckValues resolves the boxes.
    /// </summary>
    public class LineMenuViewModel : StraightMoveMenuViewModel
    {
        private string _lineConnectRadiusScreen = "";
        private string _leadInLengthOrRadiusScreen = "";
        private string _leadOutLengthOrRadiusScreen = "";
        private string _feedrateOverridePercentScreen = "";

        /// <summary>
        /// Fills the boxes from data[currEvent] when modifying. A new line starts and ends where the
        /// event before its insert position ends, with that event's rotary position and the
        /// feedrate override of the cut before it.
        /// </summary>
        public LineMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context, data, currEvent, modify, "LineEndXScreen", "LineEndYScreen", "LineAngleScreen", "LineLengthScreen")
        {
            if (modify)
            {
                Data line = data[currEvent];
                ConnectRadius = line.ConnRad;
                LeadInLength = line.LeadInLengthOrRadius;
                LeadOutLength = line.LeadOutLengthOrRadius;
                FeedrateOverridePercentage = line.FeedrateOverridePercentage;
            }
            else
            {
                FeedrateOverridePercentage = ScreenValue.Parse(HelperFunctions.GetLastFeedrateOverridePercentage(data, EventStart.InsertIndex(currEvent, modify)), 100);
            }

            ShowAllValues();
        }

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
        /// The feedrate override in percent that CheckValues resolved.
        /// </summary>
        public double FeedrateOverridePercentage { get; private set; }

        /// <summary>
        /// Resolves the connecting radius, lead lengths and feedrate override after the end point
        /// and the rotary position (see CheckValues). A box not typed in keeps the exact value it
        /// shows rounded. Negative radius and lead lengths count as 0, and a feedrate override
        /// that is blank, unreadable or not above 0 as 100.
        /// </summary>
        protected override void ReadOtherValues()
        {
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
        }

        /// <summary>
        /// The end X, absolute or incremental as AbsIncText tells.
        /// </summary>
        public string LineEndXScreen
        {
            get { return endXScreen; }
            set
            {
                endXScreen = value;
                polarEntered = false;
                OnPropertyChanged("LineEndXScreen");
            }
        }

        /// <summary>
        /// The end Y, absolute or incremental as AbsIncText tells.
        /// </summary>
        public string LineEndYScreen
        {
            get { return endYScreen; }
            set
            {
                endYScreen = value;
                polarEntered = false;
                OnPropertyChanged("LineEndYScreen");
            }
        }

        /// <summary>
        /// The direction from the start point in degrees, counter-clockwise from +X.
        /// </summary>
        public string LineAngleScreen
        {
            get { return angleScreen; }
            set
            {
                angleScreen = value;
                polarEntered = true;
                OnPropertyChanged("LineAngleScreen");
            }
        }

        /// <summary>
        /// The length of the line.
        /// </summary>
        public string LineLengthScreen
        {
            get { return lengthScreen; }
            set
            {
                lengthScreen = value;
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
        protected override void ShowValues(double angle, double length)
        {
            ShowEndPoint(angle, length);
            SetScreen(ref _lineConnectRadiusScreen, ScreenValue.Format(ConnectRadius, decimals), "LineConnectRadiusScreen");
            SetScreen(ref _leadInLengthOrRadiusScreen, ScreenValue.Format(LeadInLength, decimals), "LeadInLengthOrRadiusScreen");
            SetScreen(ref _leadOutLengthOrRadiusScreen, ScreenValue.Format(LeadOutLength, decimals), "LeadOutLengthOrRadiusScreen");
            ShowRotation();
            SetScreen(ref _feedrateOverridePercentScreen, FeedrateOverridePercentage.ToString(CultureInfo.InvariantCulture), "FeedrateOverridePercentScreen");
        }
    }
}
