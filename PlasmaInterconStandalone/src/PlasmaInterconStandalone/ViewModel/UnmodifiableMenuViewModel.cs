using System;
using System.Collections.Generic;
using System.Linq;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The menu of an imported (Unmodifiable) DXF/SVG shape, whose events cannot be edited one by
    /// one. Only the point where the cut starts can be moved, along the shape's own events, and
    /// the accept (AddData.AddUnmodifiableData) stores the shape starting there. The menu works on
    /// a copy of the shape's events, so the job is unchanged until then.
    /// </summary>
    public class UnmodifiableMenuViewModel : MainViewModel
    {
        private readonly int decimals;
        private readonly double gapTolerance;
        private string _groupNameScreen = "";
        private string _startXScreen = "";
        private string _startYScreen = "";

        /// <summary>
        /// Copies the events of the shape at data[currEvent].
        /// </summary>
        public UnmodifiableMenuViewModel(MainViewModel context, List<Data> data, int currEvent)
        {
            decimals = context.DecimalAccuracy;
            gapTolerance = Math.Max(context.DXFGapTolerance, 1e-9);
            SubEvents = data[currEvent].SubEvents.Select(item => item.Clone()).ToList();
            GroupNameScreen = data[currEvent].GroupName;
            ShowStart();
        }

        /// <summary>
        /// The shape's events in cutting order, the first one starting where the cut starts.
        /// </summary>
        public List<Data> SubEvents { get; }

        /// <summary>
        /// The shape's name, shown only.
        /// </summary>
        public string GroupNameScreen
        {
            get { return _groupNameScreen; }
            set
            {
                _groupNameScreen = value;
                OnPropertyChanged("GroupNameScreen");
            }
        }

        /// <summary>
        /// The X of the point where the cut starts, shown only.
        /// </summary>
        public string StartXScreen
        {
            get { return _startXScreen; }
            set
            {
                _startXScreen = value;
                OnPropertyChanged("StartXScreen");
            }
        }

        /// <summary>
        /// The Y of the point where the cut starts, shown only.
        /// </summary>
        public string StartYScreen
        {
            get { return _startYScreen; }
            set
            {
                _startYScreen = value;
                OnPropertyChanged("StartYScreen");
            }
        }

        /// <summary>
        /// Moves the start on to the end of the first event, which is then cut last. Only a closed
        /// shape can start anywhere along it; an open one keeps its start.
        /// </summary>
        public void MoveStartForward()
        {
            if (!IsClosed())
            {
                return;
            }
            Data first = SubEvents[0];
            SubEvents.RemoveAt(0);
            SubEvents.Add(first);
            ShowStart();
        }

        /// <summary>
        /// Moves the start back to the start of the last event, which is then cut first. Only a
        /// closed shape can start anywhere along it; an open one keeps its start.
        /// </summary>
        public void MoveStartBackward()
        {
            if (!IsClosed())
            {
                return;
            }
            Data last = SubEvents[SubEvents.Count - 1];
            SubEvents.RemoveAt(SubEvents.Count - 1);
            SubEvents.Insert(0, last);
            ShowStart();
        }

        /// <summary>
        /// A shape of more than one event and no rapid whose last event ends, within the DXF gap
        /// tolerance, where its first one starts.
        /// </summary>
        private bool IsClosed()
        {
            if (SubEvents.Count < 2 || SubEvents.Any(item => item.Type == Data.Shape.Rapid))
            {
                return false;
            }
            Data first = SubEvents[0];
            Data last = SubEvents[SubEvents.Count - 1];
            double gapX = last.ShadowEndX - first.ShadowStartX;
            double gapY = last.ShadowEndY - first.ShadowStartY;
            return Math.Sqrt((gapX * gapX) + (gapY * gapY)) <= gapTolerance;
        }

        /// <summary>
        /// Shows where the first event starts.
        /// </summary>
        private void ShowStart()
        {
            if (SubEvents.Count == 0)
            {
                StartXScreen = "";
                StartYScreen = "";
                return;
            }
            StartXScreen = ScreenValue.Format(SubEvents[0].StartX, decimals);
            StartYScreen = ScreenValue.Format(SubEvents[0].StartY, decimals);
        }
    }
}
