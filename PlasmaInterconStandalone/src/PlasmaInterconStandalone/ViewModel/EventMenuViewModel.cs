using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// A menu for an event that begins where the event before it ends (StartPoint), opened for a
    /// new event or for modifying one. Its point boxes, where it has any, are absolute, or after
    /// Abs Inc relative to StartPoint. The arc, frame, repeat, rotate and mirror menus derive
    /// from it.
    /// </summary>
    public abstract class EventMenuViewModel : ScreenMenuViewModel
    {
        private bool _incremental;

        /// <summary>
        /// Opens the menu for the event at currEvent of data when modify is set, otherwise for a
        /// new event at the placeholder.
        /// </summary>
        protected EventMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context)
        {
            Modify = modify;
            StartPoint = EventStart.StartPoint(data, currEvent, modify);
        }

        /// <summary>
        /// True when the menu edits an existing event rather than adding one.
        /// </summary>
        public bool Modify { get; }

        /// <summary>
        /// Where the event begins: the end of the event before it. Incremental points are
        /// measured from here.
        /// </summary>
        public Point StartPoint { get; }

        /// <summary>
        /// Whether the point boxes are relative to StartPoint.
        /// </summary>
        public bool Incremental
        {
            get { return _incremental; }
            protected set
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
        /// What the point boxes are measured from: StartPoint when incremental, else the origin.
        /// </summary>
        protected Vector PointOffset
        {
            get { return Incremental ? new Vector(StartPoint.X, StartPoint.Y) : new Vector(); }
        }

        /// <summary>
        /// The absolute point in the boxes nameX and nameY holding textX and textY; an empty box
        /// (or one holding no number) counts as the start point's coordinate.
        /// </summary>
        protected Point ReadPosition(string nameX, string textX, string nameY, string textY)
        {
            Vector offset = PointOffset;
            return new Point(
                screenValues.Read(nameX, textX, Incremental ? 0 : StartPoint.X) + offset.X,
                screenValues.Read(nameY, textY, Incremental ? 0 : StartPoint.Y) + offset.Y);
        }

        /// <summary>
        /// The texts to show for the absolute point in the boxes nameX and nameY, made relative
        /// when incremental.
        /// </summary>
        protected (string X, string Y) ShowPosition(string nameX, string nameY, Point point)
        {
            Vector offset = PointOffset;
            return (screenValues.Show(nameX, point.X - offset.X), screenValues.Show(nameY, point.Y - offset.Y));
        }
    }
}
