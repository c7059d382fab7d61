using System.Collections.Generic;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The rapid menu: a rapid traverse from the end of the event before it to an end point given
    /// either as X and Y (absolute, or incremental from the start) or as an angle and a length,
    /// with the rotary position given in degrees, minutes and seconds or in decimal degrees.
    /// Whichever of the two forms was typed last wins when CheckValues resolves the boxes.
    /// </summary>
    public class RapidMenuViewModel : StraightMoveMenuViewModel
    {
        /// <summary>
        /// Fills the boxes from data[currEvent] when modifying. A new rapid starts and ends where the
        /// event before its insert position ends, at that event's rotary position.
        /// </summary>
        public RapidMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context, data, currEvent, modify, "RapidEndXScreen", "RapidEndYScreen", "RapidAngScreen", "RapidLengthScreen")
        {
            ShowAllValues();
        }

        /// <summary>
        /// The end X, absolute or incremental as AbsIncText tells.
        /// </summary>
        public string RapidEndXScreen
        {
            get { return endXScreen; }
            set
            {
                endXScreen = value;
                polarEntered = false;
                OnPropertyChanged("RapidEndXScreen");
            }
        }

        /// <summary>
        /// The end Y, absolute or incremental as AbsIncText tells.
        /// </summary>
        public string RapidEndYScreen
        {
            get { return endYScreen; }
            set
            {
                endYScreen = value;
                polarEntered = false;
                OnPropertyChanged("RapidEndYScreen");
            }
        }

        /// <summary>
        /// The direction from the start point in degrees, counter-clockwise from +X.
        /// </summary>
        public string RapidAngScreen
        {
            get { return angleScreen; }
            set
            {
                angleScreen = value;
                polarEntered = true;
                OnPropertyChanged("RapidAngScreen");
            }
        }

        /// <summary>
        /// The distance from the start point.
        /// </summary>
        public string RapidLengthScreen
        {
            get { return lengthScreen; }
            set
            {
                lengthScreen = value;
                polarEntered = true;
                OnPropertyChanged("RapidLengthScreen");
            }
        }

        /// <summary>
        /// Writes the end point (in the current mode), the angle, the length and the rotary
        /// position into the boxes, without counting as typing.
        /// </summary>
        protected override void ShowValues(double angle, double length)
        {
            ShowEndPoint(angle, length);
            ShowRotation();
        }
    }
}
