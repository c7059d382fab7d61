using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The rectangle frame menu: the frame's position (the point its position type names, the
    /// centre for a new frame), its length along X and width along Y, its corner radius, the
    /// lead-in and lead-out lengths or radii and the feedrate override. A new frame is placed
    /// where the event before it ends; a modified one shows its own values and keeps its position
    /// type, frame type, cut direction, lead type and lead side. The position is absolute, or after
    /// Abs Inc relative to where the frame's event begins. AddData.AddRectData builds the event from
    /// this menu.
    /// </summary>
    public class RecFrameViewModel : MainViewModel
    {
        private readonly ScreenValues screenValues;
        private string _recFramePosXScreen = "";
        private string _recFramePosYScreen = "";
        private string _recFrameLengthScreen = "";
        private string _recFrameWidthScreen = "";
        private string _recFrameCornRadScreen = "";
        private string _leadInLengthOrRadiusScreen = "";
        private string _leadOutLengthOrRadiusScreen = "";
        private string _feedrateOverridePercentScreen = "";
        private bool _incremental;

        /// <summary>
        /// Opens the menu for the event at currEvent of data when modify is set, otherwise for a
        /// new frame at the placeholder.
        /// </summary>
        public RecFrameViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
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
                Data rect = data[currEvent];
                RectFramePosType = rect.RectFramePosType;
                FrameType = rect.FrameType;
                CutDir = rect.CutDir;
                LeadInType = rect.LeadInType;
                LeadInDir = rect.LeadInDir;
                KerfOff = rect.KerfOff;
                RecFramePosXScreen = screenValues.Show("RecFramePosXScreen", rect.RectFrameCentX);
                RecFramePosYScreen = screenValues.Show("RecFramePosYScreen", rect.RectFrameCentY);
                RecFrameLengthScreen = screenValues.Show("RecFrameLengthScreen", rect.RectFrameLength);
                RecFrameWidthScreen = screenValues.Show("RecFrameWidthScreen", rect.RectFrameWidth);
                RecFrameCornRadScreen = screenValues.Show("RecFrameCornRadScreen", rect.RectFrameCornRad);
                LeadInLengthOrRadiusScreen = screenValues.Show("LeadInLengthOrRadiusScreen", rect.LeadInLengthOrRadius);
                LeadOutLengthOrRadiusScreen = screenValues.Show("LeadOutLengthOrRadiusScreen", rect.LeadOutLengthOrRadius);
                FeedrateOverridePercentScreen = rect.FeedrateOverridePercentage.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                RecFramePosXScreen = screenValues.Show("RecFramePosXScreen", StartPoint.X);
                RecFramePosYScreen = screenValues.Show("RecFramePosYScreen", StartPoint.Y);
                RecFrameCornRadScreen = screenValues.Show("RecFrameCornRadScreen", 0);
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
        /// Where the frame's event begins: the end of the event before it. Incremental positions
        /// are measured from here.
        /// </summary>
        public Point StartPoint { get; }

        /// <summary>
        /// Which point of the frame the position gives; a new frame is placed by its centre.
        /// </summary>
        public Constants.PositionTypes RectFramePosType { get; set; } = Constants.PositionTypes.Center;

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
        /// The length along X entered, 0 when the box is empty or holds no number.
        /// </summary>
        public double RecFrameLength { get; set; }

        /// <summary>
        /// The width along Y entered, 0 when the box is empty or holds no number.
        /// </summary>
        public double RecFrameWidth { get; set; }

        /// <summary>
        /// Whether the position boxes are relative to StartPoint.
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
        /// The frame's position in absolute coordinates; an empty box counts as the start point's
        /// coordinate.
        /// </summary>
        public Point Position
        {
            get
            {
                double offsetX = Incremental ? StartPoint.X : 0;
                double offsetY = Incremental ? StartPoint.Y : 0;
                return new Point(
                    screenValues.Read("RecFramePosXScreen", RecFramePosXScreen, Incremental ? 0 : StartPoint.X) + offsetX,
                    screenValues.Read("RecFramePosYScreen", RecFramePosYScreen, Incremental ? 0 : StartPoint.Y) + offsetY);
            }
        }

        /// <summary>
        /// The corner radius, 0 when empty.
        /// </summary>
        public double RecFrameCornRad
        {
            get { return screenValues.Read("RecFrameCornRadScreen", RecFrameCornRadScreen, 0); }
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
        /// Switches the position boxes between absolute and incremental, converting what they
        /// hold.
        /// </summary>
        public void AbsInc()
        {
            Point position = Position;
            Incremental = !Incremental;
            double offsetX = Incremental ? StartPoint.X : 0;
            double offsetY = Incremental ? StartPoint.Y : 0;
            RecFramePosXScreen = screenValues.Show("RecFramePosXScreen", position.X - offsetX);
            RecFramePosYScreen = screenValues.Show("RecFramePosYScreen", position.Y - offsetY);
        }

        /// <summary>
        /// The position's X, absolute or incremental.
        /// </summary>
        public string RecFramePosXScreen
        {
            get { return _recFramePosXScreen; }
            set
            {
                _recFramePosXScreen = value;
                OnPropertyChanged("RecFramePosXScreen");
            }
        }

        /// <summary>
        /// The position's Y, absolute or incremental.
        /// </summary>
        public string RecFramePosYScreen
        {
            get { return _recFramePosYScreen; }
            set
            {
                _recFramePosYScreen = value;
                OnPropertyChanged("RecFramePosYScreen");
            }
        }

        /// <summary>
        /// The length along X; setting it sets RecFrameLength.
        /// </summary>
        public string RecFrameLengthScreen
        {
            get { return _recFrameLengthScreen; }
            set
            {
                _recFrameLengthScreen = value;
                RecFrameLength = screenValues.Read("RecFrameLengthScreen", value, 0);
                OnPropertyChanged("RecFrameLengthScreen");
            }
        }

        /// <summary>
        /// The width along Y; setting it sets RecFrameWidth.
        /// </summary>
        public string RecFrameWidthScreen
        {
            get { return _recFrameWidthScreen; }
            set
            {
                _recFrameWidthScreen = value;
                RecFrameWidth = screenValues.Read("RecFrameWidthScreen", value, 0);
                OnPropertyChanged("RecFrameWidthScreen");
            }
        }

        /// <summary>
        /// The radius of the four corners, 0 for square corners.
        /// </summary>
        public string RecFrameCornRadScreen
        {
            get { return _recFrameCornRadScreen; }
            set
            {
                _recFrameCornRadScreen = value;
                OnPropertyChanged("RecFrameCornRadScreen");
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
