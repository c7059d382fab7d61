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
    public class RecFrameViewModel : CutMenuViewModel
    {
        private string _recFramePosXScreen = "";
        private string _recFramePosYScreen = "";
        private string _recFrameLengthScreen = "";
        private string _recFrameWidthScreen = "";
        private string _recFrameCornRadScreen = "";

        /// <summary>
        /// Opens the menu for the event at currEvent of data when modify is set, otherwise for a
        /// new frame at the placeholder.
        /// </summary>
        public RecFrameViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context, data, currEvent, modify)
        {
            if (modify)
            {
                Data rect = data[currEvent];
                RectFramePosType = rect.RectFramePosType;
                FrameType = rect.FrameType;
                CutDir = rect.CutDir;
                RecFramePosXScreen = screenValues.Show("RecFramePosXScreen", rect.RectFrameCentX);
                RecFramePosYScreen = screenValues.Show("RecFramePosYScreen", rect.RectFrameCentY);
                RecFrameLengthScreen = screenValues.Show("RecFrameLengthScreen", rect.RectFrameLength);
                RecFrameWidthScreen = screenValues.Show("RecFrameWidthScreen", rect.RectFrameWidth);
                RecFrameCornRadScreen = screenValues.Show("RecFrameCornRadScreen", rect.RectFrameCornRad);
            }
            else
            {
                RecFramePosXScreen = screenValues.Show("RecFramePosXScreen", StartPoint.X);
                RecFramePosYScreen = screenValues.Show("RecFramePosYScreen", StartPoint.Y);
                RecFrameCornRadScreen = screenValues.Show("RecFrameCornRadScreen", 0);
            }
        }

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
        /// The length along X entered, 0 when the box is empty or holds no number.
        /// </summary>
        public double RecFrameLength { get; set; }

        /// <summary>
        /// The width along Y entered, 0 when the box is empty or holds no number.
        /// </summary>
        public double RecFrameWidth { get; set; }

        /// <summary>
        /// The frame's position in absolute coordinates; an empty box counts as the start point's
        /// coordinate.
        /// </summary>
        public Point Position
        {
            get { return ReadPosition("RecFramePosXScreen", RecFramePosXScreen, "RecFramePosYScreen", RecFramePosYScreen); }
        }

        /// <summary>
        /// The corner radius, 0 when empty.
        /// </summary>
        public double RecFrameCornRad
        {
            get { return screenValues.Read("RecFrameCornRadScreen", RecFrameCornRadScreen, 0); }
        }

        /// <summary>
        /// Switches the position boxes between absolute and incremental, converting what they
        /// hold.
        /// </summary>
        public void AbsInc()
        {
            Point position = Position;
            Incremental = !Incremental;
            (RecFramePosXScreen, RecFramePosYScreen) = ShowPosition("RecFramePosXScreen", "RecFramePosYScreen", position);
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
    }
}
