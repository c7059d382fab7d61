using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// What the repeat, rotate, mirror and nest events share: picking the events they copy and
    /// joining the copies into one list of sub-events with rapids between them.
    /// </summary>
    public static class SubProgramCopies
    {
        /// <summary>
        /// The most copies one repeat or rotate makes, so that a slip in the boxes (a tiny angle
        /// increment, a huge count) cannot stall the program.
        /// </summary>
        public const int MaxCopies = 1000;

        /// <summary>
        /// Clones of the events numbered startEvent to endEvent (either way round), with groups
        /// expanded and repeats, rotates, mirrors, nests and imported shapes replaced by their
        /// events, keeping only what moves the torch: rapids, lines, arcs, frames and Bezier
        /// curves. The event numbered ownEventNumber (the event being made, when it is modified)
        /// is left out, so an event never copies itself.
        /// </summary>
        public static List<Data> SourceEvents(List<Data> data, int startEvent, int endEvent, int ownEventNumber)
        {
            int first = Math.Min(startEvent, endEvent);
            int last = Math.Max(startEvent, endEvent);
            // Expanded, a collapsed group's events are numbered as the list shows them.
            List<Data> range = HelperFunctions.ExpandAllGroups(data)
                .Where(item => item.EventNumber >= first && item.EventNumber <= last && item.EventNumber != ownEventNumber)
                .ToList();
            return HelperFunctions.InlineSubEvents(range)
                .Where(IsPositionEvent)
                .Select(item => item.Clone())
                .ToList();
        }

        /// <summary>
        /// The UID of the event numbered eventNumber, counted as the list shows it (groups
        /// expanded), or -1 when there is none. AdjustSubProgramEventRange finds the event again
        /// by this UID when the events are renumbered.
        /// </summary>
        public static int UIDOf(List<Data> data, int eventNumber)
        {
            return HelperFunctions.GetUIDFromEventNumber(HelperFunctions.ExpandAllGroups(data), eventNumber);
        }

        /// <summary>
        /// True for the events that move the torch: rapids, lines, arcs, frames and Bezier curves.
        /// </summary>
        public static bool IsPositionEvent(Data data)
        {
            switch (data.Type)
            {
                case Data.Shape.Rapid:
                case Data.Shape.Line:
                case Data.Shape.Arc:
                case Data.Shape.Circ:
                case Data.Shape.Rect:
                case Data.Shape.Bezier:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Joins the copies in order into one list. A copy that does not begin with a rapid gets
        /// one from where the torch is: the end of the copy before, or startPoint for the first
        /// copy (the first copy gets none when startPoint is null). Then every rapid is made to
        /// start where the event before it ends and to end where the event after it begins.
        /// </summary>
        public static List<Data> Join(List<List<Data>> copies, Point? startPoint)
        {
            List<Data> joined = new List<Data>();
            foreach (List<Data> copy in copies)
            {
                if (copy.Count == 0)
                {
                    continue;
                }
                if (copy[0].Type != Data.Shape.Rapid && (joined.Count > 0 || startPoint.HasValue))
                {
                    HelperFunctions.InsertRapidBefore(joined, copy[0], startPoint ?? new Point());
                }
                joined.AddRange(copy);
            }
            if (joined.Count > 0)
            {
                HelperFunctions.FixRapids(joined, startPoint ?? new Point(joined[0].ShadowStartX, joined[0].ShadowStartY));
            }
            return joined;
        }
    }
}
