using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// The undo and redo history of the job (MainWindow.editor) and the UIDs of its events.
    /// <para/>
    /// Every entry holds a copy of the whole job as it was before a change. A whole-set change
    /// (cut, paste, group, import, move origin) is saved by SaveState as a Main entry, which the
    /// window puts back itself. A menu edit is saved by UpdateUID, called by each accept before the
    /// event is stored: its entry carries the event's UID and the menu that was open, and Undo and
    /// Redo put that copy back into the window's list themselves, so that the window only has to
    /// reopen the event. An entry taken off one stack goes on the other with the job as it was just
    /// before, so that the step can be made again the other way.
    /// </summary>
    public class UndoRedo
    {
        /// <summary>
        /// While true, a menu is validating or recalculating on its own and nothing is recorded.
        /// </summary>
        public static bool undoing;

        /// <summary>
        /// The highest UID handed out or reported so far, so that UIDs handed out one after the
        /// other differ even before the events are stored.
        /// </summary>
        private static int lastUID = -1;

        /// <summary>
        /// The properties compared to find out whether an entry would give back the job as it is,
        /// the sub-events last. The event number, the list text and colours and the decimal
        /// accuracy are only how the list shows the event.
        /// </summary>
        private static readonly PropertyInfo[] comparedProperties = typeof(Data).GetProperties()
            .Where(property => property.CanRead && property.GetIndexParameters().Length == 0 &&
                property.Name != "EventNumber" && property.Name != "Text" && property.Name != "FontColor" &&
                property.Name != "BackgroundColor" && property.Name != "DecAcc")
            .OrderBy(property => property.Name == "SubEvents")
            .ToArray();

        // The newest entry is the last one of each list.
        private readonly List<StackInfo> undoStack = new List<StackInfo>();
        private readonly List<StackInfo> redoStack = new List<StackInfo>();

        // The entry on its way from one stack to the other, between Undo or Redo and the
        // AddTo...AndUpdateValues call that finishes the step. While it is set, nothing is
        // recorded.
        private StackInfo moving;

        /// <summary>
        /// Returns uid if it is a UID (not -1) that no other event of data carries, with the
        /// sub-events of every event included. A uid carried by just one event is taken to be that
        /// of the event itself, which is still in the list while it is accepted again. Otherwise a
        /// new UID is returned, one higher than any in data and than any handed out before.
        /// </summary>
        public static int ValidateUID(List<Data> data, int uid)
        {
            List<int> uids = AllEvents(data).Select(item => item.UID).ToList();
            if (uid >= 0 && uids.Count(item => item == uid) <= 1)
            {
                lastUID = Math.Max(lastUID, uid);
                return uid;
            }
            return NewUID(uids);
        }

        /// <summary>
        /// Gives every event of data, sub-events included, a UID of its own. Going through the
        /// events in order, the first event with a UID keeps it; later events with the same UID,
        /// and events without one (-1), get new ones.
        /// </summary>
        public static void ValidateAllUID(List<Data> data)
        {
            List<Data> events = AllEvents(data);
            List<int> uids = events.Select(item => item.UID).ToList();
            HashSet<int> used = new HashSet<int>();
            foreach (Data item in events)
            {
                if (item.UID < 0 || !used.Add(item.UID))
                {
                    item.UID = NewUID(uids);
                    used.Add(item.UID);
                }
            }
        }

        /// <summary>
        /// Called by a menu's accept before the event with this UID is stored: saves the job as it
        /// is now, so that an undo gives the event back as it was and reopens it in the menu that
        /// is open now. An accept without a UID (-1) is saved as a Main entry, with nothing to
        /// reopen. Nothing is saved while the program is being checked, while undoing is set, or
        /// while an undo or redo is under way (it may accept the menu that was open); the UID is
        /// noted either way, so that the next UID handed out is a different one.
        /// </summary>
        public void UpdateUID(int uid)
        {
            lastUID = Math.Max(lastUID, uid);
            MainWindow window = MainWindow.mainWindow;
            if (undoing || moving != null || MainWindow.checking || window == null)
            {
                return;
            }
            Record(new StackInfo
            {
                UID = uid,
                Menu = uid < 0 ? MainWindow.Menu.Main : window.currMenu,
                Data = Snapshot(window.Context.DataSet)
            });
        }

        /// <summary>
        /// Empties both stacks, for a new job.
        /// </summary>
        public void Clear()
        {
            undoStack.Clear();
            redoStack.Clear();
            moving = null;
        }

        /// <summary>
        /// Drops the newest undo entries that would give back the job exactly as it is now, such
        /// as that of a menu accepted without a change or of a nest that could not be made, so that
        /// every undo changes something.
        /// </summary>
        public void RemoveUnusedItems()
        {
            MainWindow window = MainWindow.mainWindow;
            if (window == null)
            {
                return;
            }
            List<Data> current = window.Context.DataSet.Where(item => item.Type != Data.Shape.Placeholder).ToList();
            while (undoStack.Count > 0 && SameValue(undoStack[undoStack.Count - 1].Data, current))
            {
                undoStack.RemoveAt(undoStack.Count - 1);
            }
        }

        /// <summary>
        /// Saves a copy of data, the job before a whole-set change, as a Main entry. A new change
        /// empties the redo stack.
        /// </summary>
        public void SaveState(List<Data> data)
        {
            if (undoing || moving != null)
            {
                return;
            }
            Record(new StackInfo { UID = -1, Menu = MainWindow.Menu.Main, Data = Snapshot(data) });
        }

        /// <summary>
        /// Takes the newest undo entry. A Main entry is returned with its saved job, which the
        /// caller puts in place of data after passing data to AddToRedoStackAndUpdateValues. A menu
        /// entry's job is put into the window's list here, and the entry is returned with the UID
        /// of the event to reopen, or -1 when that event is not in the job given back. An empty
        /// stack gives UID -2.
        /// </summary>
        public StackInfo Undo(List<Data> data)
        {
            return Take(undoStack, data);
        }

        /// <summary>
        /// Takes the newest redo entry, the same way as Undo; it is finished by
        /// AddToUndoStackAndUpdateValues.
        /// </summary>
        public StackInfo Redo(List<Data> data)
        {
            return Take(redoStack, data);
        }

        /// <summary>
        /// Finishes an undo: the entry goes on the redo stack with the job as it was before the
        /// undo, which is current for a Main entry.
        /// </summary>
        public void AddToRedoStackAndUpdateValues(StackInfo item, List<Data> current = null)
        {
            StackInfo entry = Finish(item, current);
            if (entry != null)
            {
                redoStack.Add(entry);
            }
        }

        /// <summary>
        /// Finishes a redo: the entry goes on the undo stack with the job as it was before the
        /// redo, which is current for a Main entry.
        /// </summary>
        public void AddToUndoStackAndUpdateValues(StackInfo item, List<Data> current = null)
        {
            StackInfo entry = Finish(item, current);
            if (entry != null)
            {
                undoStack.Add(entry);
            }
        }

        /// <summary>
        /// Pushes a new change on the undo stack and empties the redo stack.
        /// </summary>
        private void Record(StackInfo entry)
        {
            undoStack.Add(entry);
            redoStack.Clear();
        }

        /// <summary>
        /// Takes the newest entry of stack for Undo or Redo and keeps the entry that is to go on
        /// the other stack until the step is finished.
        /// </summary>
        private StackInfo Take(List<StackInfo> stack, List<Data> data)
        {
            if (stack.Count == 0)
            {
                return new StackInfo { UID = -2, Menu = MainWindow.Menu.None, Data = new List<Data>() };
            }
            StackInfo entry = stack[stack.Count - 1];
            stack.RemoveAt(stack.Count - 1);

            if (entry.Menu == MainWindow.Menu.Main)
            {
                // The caller passes the current job when it finishes the step.
                moving = new StackInfo { UID = entry.UID, Menu = entry.Menu };
                return entry;
            }

            moving = new StackInfo { UID = entry.UID, Menu = entry.Menu, Data = Snapshot(data) };
            Restore(entry.Data);
            MainViewModel context = MainWindow.mainWindow.Context;
            bool found = context.DataSet.Any(item => item.UID == entry.UID && item.Type != Data.Shape.Placeholder);
            // A menu open on this very event still shows the values from before. It is closed, so
            // that the window opens the event again, with the values given back.
            if (found && context.RightSelectedViewModel != null && MainWindow.currEvent >= 0 && context.DataSet[MainWindow.currEvent].UID == entry.UID)
            {
                MainWindow.navigator.CloseRightView();
            }
            return new StackInfo { UID = found ? entry.UID : -1, Menu = entry.Menu, Data = entry.Data };
        }

        /// <summary>
        /// Gives the entry to put on the other stack, with current as its job when given.
        /// </summary>
        private StackInfo Finish(StackInfo item, List<Data> current)
        {
            StackInfo entry = moving ?? new StackInfo { UID = item.UID, Menu = item.Menu };
            moving = null;
            if (current != null)
            {
                entry.Data = Snapshot(current);
            }
            return entry.Data == null ? null : entry;
        }

        /// <summary>
        /// Puts events in place of the window's job. The placeholder row of an insert stays at
        /// its place, before the same events, with the current event where the insert needs it;
        /// the events are shown unselected and numbered as the window numbers them. Without an
        /// insert the current event stays the same event when it is still there, so that a menu
        /// open on it still writes to it; the index is kept inside the list either way. The graph is
        /// drawn again from the events numbered without the placeholder.
        /// </summary>
        private static void Restore(List<Data> events)
        {
            MainWindow window = MainWindow.mainWindow;
            ObservableCollection<Data> dataSet = window.Context.DataSet;
            Data placeholder = dataSet.FirstOrDefault(item => item.Type == Data.Shape.Placeholder);
            // The events after the placeholder (the end of the program at least) are not those the
            // insert changed, so it goes back before as many events as it had after it.
            int afterPlaceholder = dataSet.Count - dataSet.IndexOf(placeholder) - 1;
            int currEvent = MainWindow.currEvent;
            Data open = placeholder == null && currEvent >= 0 && currEvent < dataSet.Count ? dataSet[currEvent] : null;

            dataSet.Clear();
            foreach (Data item in events)
            {
                item.FontColor = window.Context.centroidWhiteColor;
                item.BackgroundColor = window.Context.centroidBlueColor;
                dataSet.Add(item);
            }
            // As the list numbers them once the insert closes, so that a shape opens its own event.
            Renumber(dataSet);
            window.GraphGrid.Children.Clear();
            window.grapher = new Grapher(ref window.context, dataSet.ToList());
            window.grapher.UpdateGraph(ref window.scaleFactor, ref window.panLeftRight, ref window.panUpDown);
            if (placeholder != null)
            {
                int placeholderIndex = Math.Max(0, Math.Min(dataSet.Count - afterPlaceholder, dataSet.Count - 1));
                dataSet.Insert(placeholderIndex, placeholder);
                // The next insert goes in the placeholder's place, or after the event before it when
                // inserting from the header, as InsertMenu and StoreInDataSet have it.
                MainWindow.currEvent = MainWindow.insertingFromHeader ? placeholderIndex - 1 : placeholderIndex;
                Renumber(dataSet);
            }

            if (open != null)
            {
                int index = events.FindIndex(item => item.UID == open.UID);
                if (index >= 0)
                {
                    MainWindow.currEvent = dataSet.IndexOf(events[index]);
                }
            }
            if (MainWindow.currEvent >= dataSet.Count)
            {
                MainWindow.currEvent = dataSet.Count - 1;
            }
        }

        /// <summary>
        /// Numbers the events one after the other. The sub-events of a group follow it with
        /// numbers of their own; the sub-events of any other event take that event's number.
        /// </summary>
        private static void Renumber(IList<Data> events)
        {
            int number = 1;
            foreach (Data item in events)
            {
                item.EventNumber = number++;
                if (item.Type == Data.Shape.Group)
                {
                    foreach (Data subEvent in item.SubEvents)
                    {
                        subEvent.EventNumber = number++;
                        HelperFunctions.UpdateSubEventEventNumber(subEvent);
                    }
                }
                else
                {
                    HelperFunctions.UpdateSubEventEventNumber(item);
                }
            }
        }

        /// <summary>
        /// A deep copy of the events, without the placeholder row of an insert, which belongs to
        /// the window and not to the job.
        /// </summary>
        private static List<Data> Snapshot(IEnumerable<Data> events)
        {
            return events.Where(item => item.Type != Data.Shape.Placeholder).Select(item => item.Clone()).ToList();
        }

        /// <summary>
        /// The events of data with all their sub-events, each after the event holding it.
        /// </summary>
        private static List<Data> AllEvents(IEnumerable<Data> data)
        {
            List<Data> events = new List<Data>();
            foreach (Data item in data)
            {
                events.Add(item);
                if (item.SubEvents != null)
                {
                    events.AddRange(AllEvents(item.SubEvents));
                }
            }
            return events;
        }

        /// <summary>
        /// A UID higher than all of uids and than any handed out before.
        /// </summary>
        private static int NewUID(List<int> uids)
        {
            lastUID = Math.Max(lastUID, uids.Count == 0 ? -1 : uids.Max()) + 1;
            return lastUID;
        }

        /// <summary>
        /// Compares two values of events: events property by property, lists and arrays item by
        /// item, anything else with Equals.
        /// </summary>
        private static bool SameValue(object first, object second)
        {
            if (first is Data firstEvent && second is Data secondEvent)
            {
                return comparedProperties.All(property => SameValue(property.GetValue(firstEvent), property.GetValue(secondEvent)));
            }
            if (first is IEnumerable firstItems && second is IEnumerable secondItems && !(first is string))
            {
                if (first is ICollection firstCollection && second is ICollection secondCollection && firstCollection.Count != secondCollection.Count)
                {
                    return false;
                }
                IEnumerator firstEnumerator = firstItems.GetEnumerator();
                IEnumerator secondEnumerator = secondItems.GetEnumerator();
                while (true)
                {
                    bool firstMoved = firstEnumerator.MoveNext();
                    bool secondMoved = secondEnumerator.MoveNext();
                    if (firstMoved != secondMoved)
                    {
                        return false;
                    }
                    if (!firstMoved)
                    {
                        return true;
                    }
                    if (!SameValue(firstEnumerator.Current, secondEnumerator.Current))
                    {
                        return false;
                    }
                }
            }
            return Equals(first, second);
        }
    }
}
