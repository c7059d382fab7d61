/*
 * Holds one event of a job as a record that other code fills in and reads; most members are
 * auto-properties with no logic of their own. Seven values, each backed by a private field, raise
 * PropertyChanged on every assignment so that a bound list refreshes. Assigning any other member
 * tells no listener. Clone makes an independent copy for undo and the clipboard. It duplicates
 * each list and array and recurses into SubEvents, so a nested group is copied to any depth.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// One event of a job: its kind, its place in the list, its geometry (start and end points, arc,
    /// frame and Bezier values, leads), its cut settings and, for groups, repeats, rotations,
    /// mirrors and nests, the events it holds. The Shadow values are the drawn positions, after the
    /// parents' translations. The list shows Text in FontColor on BackgroundColor, so those and the
    /// other values the list shows tell it when they change.
    /// </summary>
    public class Data : INotifyPropertyChanged
    {
        /// <summary>
        /// These are the backing fields for the only members that notify. Writing to one directly
        /// skips PropertyChanged, so assign through the property.
        /// </summary>
        private int _eventNumber;
        private bool _collapsed;
        private bool _skipEvent;
        private string _text = "";
        private string _groupName = "";
        private SolidColorBrush _fontColor;
        private SolidColorBrush _backgroundColor;

        public event PropertyChangedEventHandler PropertyChanged;

        public Data.Shape Type { get; set; }

        public Data.Shape ParentType { get; set; }

        /// <summary>
        /// Starts at -1 rather than the int default of 0, and keeps that value until something
        /// assigns it.
        /// </summary>
        public int UID { get; set; } = -1;

        public int EventNumber
        {
            get { return _eventNumber; }
            set
            {
                _eventNumber = value;
                // Raised on each set, even when the new value equals the old one. The name is a
                // string literal, so renaming the property without changing this string leaves
                // bound views without updates.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EventNumber"));
            }
        }

        public int GroupNumber { get; set; }

        public int MaxGroupNumber { get; set; }

        public string GroupName
        {
            get { return _groupName; }
            set
            {
                _groupName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("GroupName"));
            }
        }

        public Constants.GroupApplications GroupApplication { get; set; }

        public bool Collapsed
        {
            get { return _collapsed; }
            set
            {
                _collapsed = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Collapsed"));
            }
        }

        /// <summary>
        /// Holds the events a group contains. Clone copies each of them recursively rather than
        /// sharing them.
        /// </summary>
        public List<Data> SubEvents { get; set; } = new List<Data>();

        public bool SkipEvent
        {
            get { return _skipEvent; }
            set
            {
                _skipEvent = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SkipEvent"));
            }
        }

        /// <summary>
        /// This list is copied by Clone, so editing the copy's skipped entries leaves the source's
        /// list as it was.
        /// </summary>
        public List<int> SkipEventList { get; set; } = new List<int>();

        public int StartEvent { get; set; }

        public int EndEvent { get; set; }

        public int StartUID { get; set; }

        public int EndUID { get; set; }

        public double StartX { get; set; }

        public double StartY { get; set; }

        public double EndX { get; set; }

        public double EndY { get; set; }

        public double ShadowStartX { get; set; }

        public double ShadowStartY { get; set; }

        public double ShadowEndX { get; set; }

        public double ShadowEndY { get; set; }

        public double Angle { get; set; }

        public double Length { get; set; }

        public double RotDecDegrees { get; set; }

        public Constants.LeadType LeadInType { get; set; }

        public Constants.Direction LeadInDir { get; set; }

        /// <summary>
        /// Lead-out direction, arc direction and cut direction are strings that default to "CW",
        /// while LeadInDir uses an enum.
        /// </summary>
        public string LeadOutDir { get; set; } = "CW";

        public double LeadInLengthOrRadius { get; set; }

        public double LeadOutLengthOrRadius { get; set; }

        public Point LeadInStart { get; set; }

        public Point LeadOutEnd { get; set; }

        public List<Point> LeadInArcBezierPoints { get; set; } = new List<Point>();

        public List<Point> LeadOutArcBezierPoints { get; set; } = new List<Point>();

        public double ConnRad { get; set; }

        public Point ConnRadEnd { get; set; }

        public List<Point> ConnRadBezierPoints { get; set; } = new List<Point>();

        public List<Point> EventBezierPoints { get; set; } = new List<Point>();

        public int Degree { get; set; }

        public double ArcCentX { get; set; }

        public double ArcCentY { get; set; }

        public double ArcRad { get; set; }

        public double ArcAngle { get; set; }

        public string ArcAngleLess { get; set; } = "";

        public double ArcMidX { get; set; }

        public double ArcMidY { get; set; }

        public string ArcDir { get; set; } = "CW";

        public double CircFrameCentX { get; set; }

        public double CircFrameCentY { get; set; }

        public double CircFrameDia { get; set; }

        public double RectFrameCentX { get; set; }

        public double RectFrameCentY { get; set; }

        public double RectFrameLength { get; set; }

        public double RectFrameWidth { get; set; }

        public double RectFrameCornRad { get; set; }

        public Constants.PositionTypes RectFramePosType { get; set; }

        /// <summary>
        /// Four corners, each starting at (0,0). Because Point is a struct, Clone's array copy
        /// gives corners fully separate from the source.
        /// </summary>
        public Point[] RecCorners { get; set; } = new Point[4];

        public Point[] ShadowRecCornersStart { get; set; } = new Point[4];

        public Point[] ShadowRecCornersEnd { get; set; } = new Point[4];

        public Point[] ShadowRecCornersCent { get; set; } = new Point[4];

        /// <summary>
        /// Four distinct empty lists, one per corner, so adding points to one corner's list never
        /// shows in another's.
        /// </summary>
        public List<Point>[] RecCornersBezierPoints { get; set; } = new List<Point>[] { new List<Point>(), new List<Point>(), new List<Point>(), new List<Point>() };

        public Constants.FrameTypes FrameType { get; set; }

        public string CutDir { get; set; } = "CW";

        public string KerfOff { get; set; } = "Center";

        /// <summary>
        /// Starts at 100 rather than 0.
        /// </summary>
        public double FeedrateOverridePercentage { get; set; } = 100;

        public List<int> GroupEventStartList { get; set; } = new List<int>();

        public List<int> NumCopiesList { get; set; } = new List<int>();

        public double SheetLength { get; set; }

        public double SheetWidth { get; set; }

        public double NestSpacing { get; set; }

        public string PostComment { get; set; } = "";

        public string FileName { get; set; } = "";

        public string JobName { get; set; } = "";

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Text"));
            }
        }

        /// <summary>
        /// Clone does not replace the brush objects, so a clone and its source share the same
        /// FontColor and BackgroundColor brushes until one of them is reassigned.
        /// </summary>
        public SolidColorBrush FontColor
        {
            get { return _fontColor; }
            set
            {
                _fontColor = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FontColor"));
            }
        }

        public SolidColorBrush BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                _backgroundColor = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("BackgroundColor"));
            }
        }

        public int DecAcc { get; set; }

        /// <summary>
        /// A deep copy: the lists, the arrays and the sub-events are copied too, so that undo and the
        /// clipboard keep their snapshot whatever later happens to this event.
        /// </summary>
        public Data Clone()
        {
            // MemberwiseClone copies every value and reference as is. Numbers, enums, Points and
            // strings need nothing more, but each list and array would still be shared with the
            // source, so the lines below replace them.
            Data clone = (Data)MemberwiseClone();
            // Drops the copied subscribers, so changes to the clone do not reach views bound to
            // the source event.
            clone.PropertyChanged = null;
            // Each sub-event is cloned through this same method, so a group nested three deep is
            // copied at all three levels. A null SubEvents stays null because ?. stops the whole
            // chain.
            clone.SubEvents = SubEvents?.Select(subEvent => subEvent.Clone()).ToList();
            clone.SkipEventList = SkipEventList?.ToList();
            clone.LeadInArcBezierPoints = LeadInArcBezierPoints?.ToList();
            clone.LeadOutArcBezierPoints = LeadOutArcBezierPoints?.ToList();
            clone.ConnRadBezierPoints = ConnRadBezierPoints?.ToList();
            clone.EventBezierPoints = EventBezierPoints?.ToList();
            // Array.Clone on a Point[] copies the struct values themselves, so editing a corner of
            // the copy leaves the source's corner untouched.
            clone.RecCorners = (Point[])RecCorners?.Clone();
            clone.ShadowRecCornersStart = (Point[])ShadowRecCornersStart?.Clone();
            clone.ShadowRecCornersEnd = (Point[])ShadowRecCornersEnd?.Clone();
            clone.ShadowRecCornersCent = (Point[])ShadowRecCornersCent?.Clone();
            // Copies the outer array and then each inner list. An inner list that is null stays
            // null rather than becoming empty, and a null outer array stays null.
            clone.RecCornersBezierPoints = RecCornersBezierPoints?.Select(points => points?.ToList()).ToArray();
            clone.GroupEventStartList = GroupEventStartList?.ToList();
            clone.NumCopiesList = NumCopiesList?.ToList();
            return clone;
        }

        /// <summary>
        /// The kind of an event.
        /// </summary>
        public enum Shape
        {
            /// <summary>
            /// None is the zero value, so a new event's Type and ParentType hold None until they
            /// are assigned.
            /// </summary>
            None,
            Header,
            Rapid,
            Line,
            Arc,
            Circ,
            Rect,
            Bezier,
            Group,
            GroupEnd,
            Repeat,
            Rotate,
            Mirror,
            Nest,
            Unmodifiable,
            Placeholder,
            EndProg
        }
    }
}
