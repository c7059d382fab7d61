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
    public class CircFrameViewModel : CutMenuViewModel
    {
        private string _circFrameCentPosXScreen = "";
        private string _circFrameCentPosYScreen = "";
        private string _circFrameDiaScreen = "";

        /// <summary>
        /// Opens the menu for the event at currEvent of data when modify is set, otherwise for a
        /// new frame at the placeholder.
        /// </summary>
        public CircFrameViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context, data, currEvent, modify)
        {
            if (modify)
            {
                Data circle = data[currEvent];
                FrameType = circle.FrameType;
                CutDir = circle.CutDir;
                CircFrameCentPosXScreen = screenValues.Show("CircFrameCentPosXScreen", circle.CircFrameCentX);
                CircFrameCentPosYScreen = screenValues.Show("CircFrameCentPosYScreen", circle.CircFrameCentY);
                CircFrameDiaScreen = screenValues.Show("CircFrameDiaScreen", circle.CircFrameDia);
            }
            else
            {
                CircFrameCentPosXScreen = screenValues.Show("CircFrameCentPosXScreen", StartPoint.X);
                CircFrameCentPosYScreen = screenValues.Show("CircFrameCentPosYScreen", StartPoint.Y);
            }
        }

        /// <summary>
        /// Centre, outside, inside or marking frame; a new frame is a centre frame.
        /// </summary>
        public Constants.FrameTypes FrameType { get; set; } = Constants.FrameTypes.Center;

        /// <summary>
        /// "CW" or "CCW".
        /// </summary>
        public string CutDir { get; set; } = "CW";

        /// <summary>
        /// The diameter entered, 0 when the box is empty or holds no number.
        /// </summary>
        public double CircFrameDia { get; set; }

        /// <summary>
        /// The frame's centre in absolute coordinates; an empty box counts as the start point's
        /// coordinate.
        /// </summary>
        public Point Center
        {
            get { return ReadPosition("CircFrameCentPosXScreen", CircFrameCentPosXScreen, "CircFrameCentPosYScreen", CircFrameCentPosYScreen); }
        }

        /// <summary>
        /// Switches the centre boxes between absolute and incremental, converting what they hold.
        /// </summary>
        public void AbsInc()
        {
            Point center = Center;
            Incremental = !Incremental;
            (CircFrameCentPosXScreen, CircFrameCentPosYScreen) = ShowPosition("CircFrameCentPosXScreen", "CircFrameCentPosYScreen", center);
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
    }
}
