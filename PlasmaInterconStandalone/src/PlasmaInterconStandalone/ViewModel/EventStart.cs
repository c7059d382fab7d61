using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// Where an event opened in a menu begins: at the end of the position event before it.
    /// </summary>
    internal static class EventStart
    {
        /// <summary>
        /// The index the event has or will have in data. A modified event is at currEvent. A new
        /// one takes the placeholder's place, which is currEvent itself, or the row after it when
        /// inserting below the header (then currEvent is the row above the placeholder).
        /// </summary>
        public static int EventIndex(List<Data> data, int currEvent, bool modify)
        {
            if (!modify && currEvent >= 0 && currEvent < data.Count && data[currEvent].Type != Data.Shape.Placeholder &&
                currEvent + 1 < data.Count && data[currEvent + 1].Type == Data.Shape.Placeholder)
            {
                return currEvent + 1;
            }

            return currEvent;
        }

        /// <summary>
        /// The index the rapid and line menus (and AddData.AddRapidData and AddLineData) take for
        /// the event, the position StoreInDataSet inserts a new one at: a modified event is at
        /// currEvent; a new one goes after the current event at the top of the list or when
        /// inserting from the header, otherwise in its place.
        /// </summary>
        public static int InsertIndex(int currEvent, bool modify)
        {
            return modify ? currEvent : (currEvent == 0 || MainWindow.insertingFromHeader ? currEvent + 1 : currEvent);
        }

        /// <summary>
        /// The point the event starts from: the end of the position event before it (its
        /// lead-out's end when it has one).
        /// </summary>
        public static Point StartPoint(List<Data> data, int currEvent, bool modify)
        {
            int index = EventIndex(data, currEvent, modify);

            if (index <= 0 || index > data.Count)
            {
                return new Point();
            }

            return HelperFunctions.SetCurr(data, index);
        }
    }
}
