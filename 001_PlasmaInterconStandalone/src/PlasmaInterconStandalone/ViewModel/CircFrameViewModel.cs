using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The circle frame menu: the frame's centre, its diameter, the lead-in and lead-out lengths
    /// or radii and the feedrate override. A new frame is centred where the event before it ends;
    /// a modified one shows its own values and keeps its frame type, cut direction, lead type and
    /// lead side. The centre is absolute, or after Abs Inc relative to where the frame's event
    /// begins. AddData.AddCircData builds the event from this menu.
    /// </summary>
    public class CircFrameViewModel : MainViewModel
    {
        private readonly ScreenValues screenValues;
        private string _circFrameCentPosXScreen = "";
        private string _circFrameCentPosYScreen = "";
        private string _circFrameDiaScreen = "";
        private string _leadInLengthOrRadiusScreen = "";
        private string _leadOutLengthOrRadiusScreen = "";
        private string _feedrateOverridePercentScreen = "";
        private bool _incremental;

        /// <summary>
        /// Opens the menu for the event at currEvent of data when modify is set, otherwise for a
        /// new frame at the placeholder.
        /// </summary>
        public CircFrameViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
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
                Data circle = data[currEvent];
                FrameType = circle.FrameType;
                CutDir = circle.CutDir;
                LeadInType = circle.LeadInType;
                LeadInDir = circle.LeadInDir;
                KerfOff = circle.KerfOff;
                CircFrameCentPosXScreen = screenValues.Show("CircFrameCentPosXScreen", circle.CircFrameCentX);
                CircFrameCentPosYScreen = screenValues.Show("CircFrameCentPosYScreen", circle.CircFrameCentY);
                CircFrameDiaScreen = screenValues.Show("CircFrameDiaScreen", circle.CircFrameDia);
                LeadInLengthOrRadiusScreen = screenValues.Show("LeadInLengthOrRadiusScreen", circle.LeadInLengthOrRadius);
                LeadOutLengthOrRadiusScreen = screenValues.Show("LeadOutLengthOrRadiusScreen", circle.LeadOutLengthOrRadius);
                FeedrateOverridePercentScreen = circle.FeedrateOverridePercentage.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                CircFrameCentPosXScreen = screenValues.Show("CircFrameCentPosXScreen", StartPoint.X);
                CircFrameCentPosYScreen = screenValues.Show("CircFrameCentPosYScreen", StartPoint.Y);
                LeadInLengthOrRadiusScreen = screenValues.Show("LeadInLengthOrRadiusScreen", 0);
                LeadOutLengthOrRadiusScreen = screenValues.Show("LeadOutLengthOrRadiusScreen", 0);
                FeedrateOverridePercentScreen = HelperFunctions.GetLastFeedrateOverridePercentage(data, EventStart.EventIndex(data, currEvent, modify));
            }
        }

        /// <summary>
        /// True when the menu edits an existing event rather than adding one.
        /// </summary>
        public bool Modify { get; }

        /// <summary>
        /// Where the frame's event begins: the end of the event before it. Incremental centres are
        /// measured from here.
        /// </summary>
        public Point StartPoint { get; }

        /// <summary>
        /// Centre, outside, inside or marking frame; a new frame is a centre frame.
        /// </summary>
        public Constants.FrameTypes FrameType { get; set; } = Constants.FrameTypes.Center;

        /// <summary>
        /// "CW" or "CCW".
        /// </summary>
        public string CutDir { get; set; } = "CW";

        /// <summary>
        /// The shape of the leads; a new frame with a lead gets an arc lead.
        /// </summary>
        public Constants.LeadType LeadInType { get; set; } = Constants.LeadType.Arc;

        /// <summary>
        /// The side of the leads of a centre frame (other frames take theirs from frame type and
        /// cut direction).
        /// </summary>
        public Constants.Direction LeadInDir { get; set; } = Constants.Direction.CW;

        /// <summary>
        /// The kerf side of a centre frame.
        /// </summary>
        public string KerfOff { get; set; } = "Center";

        /// <summary>
        /// The diameter entered, 0 when the box is empty or holds no number.
        /// </summary>
        public double CircFrameDia { get; set; }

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
        /// The frame's centre in absolute coordinates; an empty box counts as the start point's
        /// coordinate.
        /// </summary>
        public Point Center
        {
            get
            {
                double offsetX = Incremental ? StartPoint.X : 0;
                double offsetY = Incremental ? StartPoint.Y : 0;
                return new Point(
                    screenValues.Read("CircFrameCentPosXScreen", CircFrameCentPosXScreen, Incremental ? 0 : StartPoint.X) + offsetX,
                    screenValues.Read("CircFrameCentPosYScreen", CircFrameCentPosYScreen, Incremental ? 0 : StartPoint.Y) + offsetY);
            }
        }

        /// <summary>
        /// The lead-in length or radius, 0 when empty.
        /// </summary>
        public double LeadInLengthOrRadius
        {
            get { return screenValues.Read("LeadInLengthOrRadiusScreen", LeadInLengthOrRadiusScreen, 0); }
        }

        /// <summary>
        /// The lead-out length or radius, 0 when empty.
        /// </summary>
        public double LeadOutLengthOrRadius
        {
            get { return screenValues.Read("LeadOutLengthOrRadiusScreen", LeadOutLengthOrRadiusScreen, 0); }
        }

        /// <summary>
        /// The feedrate override in percent, 100 when empty.
        /// </summary>
        public double FeedrateOverridePercent
        {
            get { return screenValues.Read("FeedrateOverridePercentScreen", FeedrateOverridePercentScreen, 100); }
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
            CircFrameCentPosXScreen = screenValues.Show("CircFrameCentPosXScreen", center.X - offsetX);
            CircFrameCentPosYScreen = screenValues.Show("CircFrameCentPosYScreen", center.Y - offsetY);
        }

        /// <summary>
        /// The centre's X, absolute or incremental.
        /// </summary>
        public string CircFrameCentPosXScreen
        {
            get { return _circFrameCentPosXScreen; }
            set
            {
                _circFrameCentPosXScreen = value;
                OnPropertyChanged("CircFrameCentPosXScreen");
            }
        }

        /// <summary>
        /// The centre's Y, absolute or incremental.
        /// </summary>
        public string CircFrameCentPosYScreen
        {
            get { return _circFrameCentPosYScreen; }
            set
            {
                _circFrameCentPosYScreen = value;
                OnPropertyChanged("CircFrameCentPosYScreen");
            }
        }

        /// <summary>
        /// The diameter; setting it sets CircFrameDia.
        /// </summary>
        public string CircFrameDiaScreen
        {
            get { return _circFrameDiaScreen; }
            set
            {
                _circFrameDiaScreen = value;
                CircFrameDia = screenValues.Read("CircFrameDiaScreen", value, 0);
                OnPropertyChanged("CircFrameDiaScreen");
            }
        }

        /// <summary>
        /// The lead-in length, or radius for an arc lead.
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
        /// The lead-out length, or radius for an arc lead.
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
        /// The feedrate override in percent.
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
    }
}
