/*
 * Works on a cutting path held as a list of Data events, in which container events (repeat,
 * rotate, mirror, nest, unmodifiable and collapsed groups) hold nested SubEvents, and offers
 * static helpers that read and rewrite that list. Position lookups find the point a cut starts
 * from by stepping over group markers to the previous positional event and taking its lead-out
 * end, the end of its last nested sub-event, or its plain end; the rapid builders and FixRapids
 * use the same rules to join rapids to their neighbours. The flattening helpers turn the tree into
 * one level, TranslateEvents clones and shifts events and then rejoins rapids, and the reversal
 * helpers turn a contour around in place. The skip helpers share one piece of state: the
 * SkipEventList of the list's last element, written by SetSkipEventTrueForRange and read by
 * SetCurrIgnoringSkippedEvents. A few WPF helpers render elements to bitmaps, block drag copying
 * from text boxes and resolve which key was pressed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using PlasmaInterconStandalone.ViewModel;
using Microsoft.Win32;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Markup;
using NestingLibPort;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Holds only static members; RealKey is an extension method, which C# allows only in a
    /// non-generic, non-nested static class.
    /// </summary>
    static class HelperFunctions
    {
        /// <summary>
        /// Returns the point the event at index i starts from, taken from the previous positional
        /// event that GetLastPositionEvent finds. For i of 0 or 1 that event is data[0]; at 0 its
        /// own start is used, and at 1 its end.
        /// </summary>
        public static Point SetCurr(List<Data> data, int i)
        {
            Point p = new Point();
            Data prevData = GetLastPositionEvent(data, i);
            if (i == 0)
            {
                // A lead-in counts only when its type is not None and its length is positive; the
                // cut then begins where the lead-in begins, not at StartX/StartY.
                if ((prevData.LeadInType != Constants.LeadType.None) && prevData.LeadInLengthOrRadius > 0)
                {
                    p = prevData.LeadInStart;
                }
                else
                {
                    p.X = prevData.StartX;
                    p.Y = prevData.StartY;
                }
                return p;
            }
            // A container ends where its last nested sub-event ends, so the end is looked up
            // recursively instead of being read from the container's own fields.
            if (prevData.SubEvents.Count > 0)
            {
                return GetEndPointFromSubEvent(prevData);
            }
            if (prevData.Type != Data.Shape.None && prevData.Type != Data.Shape.Rapid)
            {
                // The lead-out end is used when the lead-in type is not None and the lead-out
                // length is positive; the lead-in type stands for both leads here, as it does in
                // the other helpers below.
                if ((prevData.LeadInType != Constants.LeadType.None) && prevData.LeadOutLengthOrRadius > 0)
                {
                    p = prevData.LeadOutEnd;
                }
                else
                {
                    p.X = prevData.EndX;
                    p.Y = prevData.EndY;
                }
            }
            else
            {
                // Rapids and None events use their plain EndX/EndY with no lead-out check; this
                // branch and the one above read the screen EndX/EndY, while
                // GetEndPointFromSubEvent reads ShadowEndX/ShadowEndY.
                p.X = prevData.EndX;
                p.Y = prevData.EndY;
            }
            return p;
        }

        /// <summary>
        /// Reads the rotational value from the same predecessor that SetCurr uses, so a collapsed
        /// group before currentIndex yields the value of one of its sub-events.
        /// </summary>
        public static double GetPreviousRotationalValue(List<Data> data, int currentIndex)
        {
            Data prevData = HelperFunctions.GetLastPositionEvent(data, currentIndex);
            return prevData.RotDecDegrees;
        }

        /// <summary>
        /// Replaces an empty or whitespace-only string with control, which defaults to "0.0000";
        /// any other string comes back untrimmed. A null str throws on Trim.
        /// </summary>
        public static string CheckValueEmpty(string str, string control = "0.0000")
        {
            if (str.Trim().Equals(""))
            {
                str = control;
            }
            return str;
        }
        
        /// <summary>
        /// The loop condition i &gt; 0 stops before index 0, so data[0] is reached only through the
        /// fallback below; for currentIndex 0 or 1 the result is data[0] itself. The list must not
        /// be empty.
        /// </summary>
        public static Data GetLastPositionEvent(List<Data> data, int currentIndex)
        {
            //Eigentlich brauche ich nur einfach den letzten index verwenden, bis auf Gruppen, da die Gruppiereigenschaft sehr
            //      speziell ist. Ich untersuche nun alle vorherigen indexe bis ich einen finde, der gültig als 
            //      Start EndPoint zurück gegeben werden kann. 


            //Iteriere rückwärts
            for (int i = currentIndex - 1; i > 0; i--)
            {
                //Falls eine Gruppe vor mir ist, dann rückgebe ich den letzte Zeile der Gruppe, danach läufts dann weiter wie normal
                if (data[i].Type == Data.Shape.Group)
                {
                    // A collapsed group stands for its content, so its second-to-last sub-event is
                    // returned, and such a group needs at least two sub-events. An expanded group
                    // falls through and is skipped by the next test.
                    if (data[i].Collapsed)
                    {
                        return data[i].SubEvents[data[i].SubEvents.Count - 2];
                    }
                }
                // Expanded group markers and GroupEnd markers carry no position, so the scan goes
                // on to an earlier event. Example: with [A, B, Group (expanded), C] and
                // currentIndex 3, index 2 is skipped and B is returned.
                if (data[i].Type != Data.Shape.Group && data[i].Type != Data.Shape.GroupEnd)
                {
                    return data[i];
                }
            }
            // Reached when every entry from currentIndex - 1 down to 1 is a marker, or when the
            // loop did not run at all.
            return data[0];
        }
        
        /// <summary>
        /// Forward counterpart of GetLastPositionEvent: a collapsed group yields its first
        /// sub-event and markers are skipped. When nothing follows, the last element of the list is
        /// returned, which is data[currentIndex] itself if currentIndex is the last index.
        /// </summary>
        public static Data GetNextPositionEvent(List<Data> data, int currentIndex)
        {

            for (int i = currentIndex + 1; i < data.Count; i++)
            {
                if (data[i].Type == Data.Shape.Group)
                {
                    if (data[i].Collapsed)
                    {
                        return data[i].SubEvents[0];
                    }
                }

                if (data[i].Type != Data.Shape.Group && data[i].Type != Data.Shape.GroupEnd)
                {
                    return data[i];
                }
            }
            return data[data.Count - 1];
        }
        
        /// <summary>
        /// Moves the stored end of a rapid to where the event at adjustToIndex begins: its lead-in
        /// start when it has a lead-in, else its ShadowStart. Events that are not rapids are left
        /// unchanged, only the Shadow coordinates change, and Angle and Length are not recomputed.
        /// </summary>
        public static void AdjustRapid(List<Data> dataList, int rapidIndex, int adjustToIndex)
        {
            //Only if I want to shift a 2d rapid
            if (dataList[rapidIndex].Type == Data.Shape.Rapid)
            {
                if ((dataList[adjustToIndex].LeadInType != Constants.LeadType.None) && dataList[adjustToIndex].LeadInLengthOrRadius > 0)
                {
                    dataList[rapidIndex].ShadowEndX = dataList[adjustToIndex].LeadInStart.X;
                    dataList[rapidIndex].ShadowEndY = dataList[adjustToIndex].LeadInStart.Y;
                }
                else
                {
                    dataList[rapidIndex].ShadowEndX = dataList[adjustToIndex].ShadowStartX;
                    dataList[rapidIndex].ShadowEndY = dataList[adjustToIndex].ShadowStartY;
                }
            }
        }

        /// <summary>
        /// Runs AdjustRapid and then copies the shadow end into EndX/EndY, so the screen
        /// coordinates follow. If the event is not a rapid, its existing ShadowEnd is still copied
        /// into EndX/EndY.
        /// </summary>
        public static void AdjustRapidScreen(List<Data> dataList, int rapidIndex, int adjustToIndex)
        {
            AdjustRapid(dataList, rapidIndex, adjustToIndex);
            dataList[rapidIndex].EndX = dataList[rapidIndex].ShadowEndX;
            dataList[rapidIndex].EndY = dataList[rapidIndex].ShadowEndY;
        }
        
        /// <summary>
        /// Flattens the tree into one level by recursion. Leaf events and GroupEnd markers are
        /// kept, each container is replaced by its own flattened sub-events so the container itself
        /// is dropped, and a group is opened only when collapsed. The same Data instances are added
        /// rather than clones, and any type the switch does not name, such as None, is left out.
        /// </summary>
        public static List<Data> InlineSubEvents(List<Data> data)
        {
            List<Data> ret = new List<Data>();
            foreach (Data currData in data)
            {
                switch (currData.Type)
                {
                    case Data.Shape.Header:
                    case Data.Shape.Rapid:
                    case Data.Shape.Line:
                    case Data.Shape.Arc:
                    case Data.Shape.Circ:
                    case Data.Shape.Rect:
                    case Data.Shape.EndProg:
                    case Data.Shape.GroupEnd:
                    case Data.Shape.Bezier:
                        ret.Add(currData); 
                        break;
                    case Data.Shape.Repeat:
                    case Data.Shape.Rotate:
                    case Data.Shape.Mirror:
                    case Data.Shape.Nest:
                    case Data.Shape.Unmodifiable:
                        // A container nested inside a container is flattened by the same
                        // recursion, so content at any depth ends up at one level.
                        ret.AddRange(InlineSubEvents(currData.SubEvents));
                        break;
                    case Data.Shape.Group:
                        // An expanded group stays as a single marker, and its SubEvents are not
                        // inlined.
                        if (currData.Collapsed)
                        {
                            ret.AddRange(InlineSubEvents(currData.SubEvents));
                        }
                        else
                        {
                            ret.Add(currData);
                        }
                        break;
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Gives every nested sub-event, at any depth, the EventNumber of the top event, so a whole
        /// container shares one number; range searches such as GetPointsFromDataSet compare against
        /// these numbers.
        /// </summary>
        public static void UpdateSubEventEventNumber(Data currData)
        {
            foreach (Data subEvent in currData.SubEvents)
            {
                subEvent.EventNumber = currData.EventNumber;
                if (subEvent.SubEvents.Count > 0)
                {
                    UpdateSubEventEventNumber(subEvent);
                }
            }
        }
        
        /// <summary>
        /// Sets each sub-event's ParentType to the type of its direct parent; at deeper levels that
        /// is the inner container's type, not the top event's.
        /// </summary>
        public static void UpdateSubEventParentType(Data currData)
        {
            foreach (Data subEvent in currData.SubEvents)
            {
                subEvent.ParentType = currData.Type;
                if (subEvent.SubEvents.Count > 0)
                {
                    UpdateSubEventParentType(subEvent);
                }
            }
        }
        
        /// <summary>
        /// Finds where a container ends by descending through the last sub-event of each level
        /// until one has no sub-events. That event gives its lead-out end if it has a lead-out
        /// under the lead-in type rule, else its ShadowEnd. SubEvents must not be empty at any
        /// level visited.
        /// </summary>
        public static Point GetEndPointFromSubEvent(Data currData)
        {
            Point p = new Point();
            if (currData.SubEvents[currData.SubEvents.Count - 1].SubEvents.Count > 0)
            {
                return GetEndPointFromSubEvent(currData.SubEvents[currData.SubEvents.Count - 1]);
            }
            if ((currData.SubEvents[currData.SubEvents.Count - 1].LeadInType != Constants.LeadType.None) && currData.SubEvents[currData.SubEvents.Count - 1].LeadOutLengthOrRadius > 0)
            {
                p = currData.SubEvents[currData.SubEvents.Count - 1].LeadOutEnd;
            }
            else
            {
                p.X = currData.SubEvents[currData.SubEvents.Count - 1].ShadowEndX;
                p.Y = currData.SubEvents[currData.SubEvents.Count - 1].ShadowEndY;
            }
            return p;
        }
        
        /// <summary>
        /// Collects clones of the events whose EventNumber lies between currData.StartEvent and
        /// EndEvent, both included, checking top-level events and the sub-events of collapsed
        /// groups. The scan stops at the first top-level event numbered past EndEvent, so the
        /// numbers are taken to rise along the list. Example: StartEvent 3 and EndEvent 5 over
        /// events 1 to 7 give clones of 3, 4 and 5, and the scan stops at 6.
        /// </summary>
        public static List<Data> GetPointsFromDataSet(Data currData, List<Data> data)
        {
            List<Data> ret = new List<Data>();
            for(int i = 0; i < data.Count; i++)
            {

                if (currData.StartEvent <= data[i].EventNumber && data[i].EventNumber <= currData.EndEvent)
                {
                    ret.Add(data[i].Clone());
                }

                // A collapsed group's sub-events are checked even when the group's own number is
                // out of range, and a group in range adds both itself and its matching sub-events.
                if (data[i].Type == Data.Shape.Group)
                {
                    if (data[i].Collapsed)
                    {
                        for(int k = 0; k < data[i].SubEvents.Count; k++)
                        {
                            if (currData.StartEvent <= data[i].SubEvents[k].EventNumber && data[i].SubEvents[k].EventNumber <= currData.EndEvent)
                            {
                                ret.Add(data[i].SubEvents[k].Clone());
                            }
                        }
                    }
                }

                // This test runs after the event has been examined, so a collapsed group numbered
                // past EndEvent still has its sub-events checked before the loop ends.
                if(data[i].EventNumber > currData.EndEvent)
                {
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Uses the same walk and stop rule as GetPointsFromDataSet, but instead of cloning it adds
        /// the UID of each matching event to the SkipEventList of the last element of data. That is
        /// the list SetCurrIgnoringSkippedEvents reads, and data must not be empty.
        /// </summary>
        public static void SetSkipEventTrueForRange(Data currData, List<Data> data)
        {
            for (int i = 0; i < data.Count; i++)
            {

                if (currData.StartEvent <= data[i].EventNumber && data[i].EventNumber <= currData.EndEvent)
                {
                    data[data.Count - 1].SkipEventList.Add(data[i].UID);
                }

                if (data[i].Type == Data.Shape.Group)
                {
                    if (data[i].Collapsed)
                    {
                        for (int k = 0; k < data[i].SubEvents.Count; k++)
                        {
                            if (currData.StartEvent <= data[i].SubEvents[k].EventNumber && data[i].SubEvents[k].EventNumber <= currData.EndEvent)
                            {
                                data[data.Count - 1].SkipEventList.Add(data[i].SubEvents[k].UID);
                            }
                        }
                    }
                }

                if (data[i].EventNumber > currData.EndEvent)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Sets SkipEvent on every event and on every nested sub-event at any depth.
        /// </summary>
        public static void SetSkipEventTrueAllEvents(List<Data> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                data[i].SkipEvent = true;
                if(data[i].SubEvents.Count > 0)
                {
                    SetSkipEventTrueAllEvents(data[i].SubEvents);
                }
            }
        }
        /// <summary>
        /// Clears SkipEvent on every event and on every nested sub-event at any depth.
        /// </summary>
        public static void SetSkipEventFalseAllEvents(List<Data> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                data[i].SkipEvent = false;
                if (data[i].SubEvents.Count > 0)
                {
                    SetSkipEventFalseAllEvents(data[i].SubEvents);
                }
            }
        }

        /// <summary>
        /// Appends to shiftedEvents a rapid that starts where the list's current last event ends
        /// and ends where shifted begins; shifted itself is not added. Screen and shadow
        /// coordinates are set to the same values.
        /// </summary>
        public static void InsertRapidBefore(List<Data> shiftedEvents, Data shifted, Point endPoint)
        {
            Data rapidLine = new Data();
            rapidLine.Type = Data.Shape.Rapid;
            rapidLine.PostComment = "--- Rapid Traverse ---";

            // An empty list has no previous end, so endPoint is used as the rapid's start.
            if (shiftedEvents.Count > 0)
            {
                // The last event's end is found the same way as in SetCurr: through its nested
                // sub-events, its lead-out end, or else its ShadowEnd.
                if(shiftedEvents[shiftedEvents.Count - 1].SubEvents.Count > 0)
                {
                    Point computedEndPoint = GetEndPointFromSubEvent(shiftedEvents[shiftedEvents.Count - 1]);
                    rapidLine.StartX = rapidLine.ShadowStartX = computedEndPoint.X;
                    rapidLine.StartY = rapidLine.ShadowStartY = computedEndPoint.Y;
                }
                else
                {
                    if ((shiftedEvents[shiftedEvents.Count - 1].LeadInType != Constants.LeadType.None) && shiftedEvents[shiftedEvents.Count - 1].LeadOutLengthOrRadius > 0)
                    {
                        rapidLine.StartX = rapidLine.ShadowStartX = shiftedEvents[shiftedEvents.Count - 1].LeadOutEnd.X;
                        rapidLine.StartY = rapidLine.ShadowStartY = shiftedEvents[shiftedEvents.Count - 1].LeadOutEnd.Y;
                    }
                    else
                    {
                        rapidLine.StartX = rapidLine.ShadowStartX = shiftedEvents[shiftedEvents.Count - 1].ShadowEndX;
                        rapidLine.StartY = rapidLine.ShadowStartY = shiftedEvents[shiftedEvents.Count - 1].ShadowEndY;
                    }
                }
            }
            else
            {
                rapidLine.StartX = rapidLine.ShadowStartX = endPoint.X;
                rapidLine.StartY = rapidLine.ShadowStartY = endPoint.Y;
            }
            // The rapid ends at shifted's lead-in start when shifted has a lead-in, so the next
            // cut begins with the lead-in.
            if ((shifted.LeadInType != Constants.LeadType.None) && shifted.LeadInLengthOrRadius > 0)
            {
                rapidLine.EndX = rapidLine.ShadowEndX = shifted.LeadInStart.X;
                rapidLine.EndY = rapidLine.ShadowEndY = shifted.LeadInStart.Y;
            }
            else
            {
                rapidLine.EndX = rapidLine.ShadowEndX = shifted.ShadowStartX;
                rapidLine.EndY = rapidLine.ShadowEndY = shifted.ShadowStartY;
            }
            // Angle and Length are computed from the shadow points only after both ends are set.
            rapidLine.Angle = Geometry.Angle(1, new Point(rapidLine.ShadowStartX, rapidLine.ShadowStartY), new Point(rapidLine.ShadowEndX, rapidLine.ShadowEndY));
            rapidLine.Length = Geometry.LineLength(rapidLine.ShadowStartX, rapidLine.ShadowStartY, rapidLine.ShadowEndX, rapidLine.ShadowEndY);
            shiftedEvents.Add(rapidLine);
        }
        /// <summary>
        /// Rejoins every rapid to its neighbours in place and merges runs of consecutive rapids,
        /// then repeats the work inside each container, using that container's start point. The
        /// index stops at Count - 2 because each rapid reads data[i + 1], so a rapid in last
        /// position is not adjusted. The neighbours are the adjacent list entries as they stand,
        /// not entries found through GetLastPositionEvent.
        /// </summary>
        public static void FixRapids(List<Data> data, Point startPoint)
        {
            for (int i = 0; i < data.Count - 1; ++i)
            {
                // dVal carries each value through the chained shadow assignment into the matching
                // screen field, so both fields hold the same number.
                double dVal;
                // A rapid after index 0 starts at the previous entry's lead-out end when it has
                // one, else at its ShadowEnd, and ends at the next entry's lead-in start or else
                // at its ShadowStart.
                if (i > 0 && data[i].Type == Data.Shape.Rapid)
                {
                    if ((data[i - 1].LeadInType != Constants.LeadType.None) && data[i - 1].LeadOutLengthOrRadius > 0)
                    {
                        data[i].ShadowStartX = dVal = data[i - 1].LeadOutEnd.X;
                        data[i].StartX = dVal;
                        data[i].ShadowStartY = dVal = data[i - 1].LeadOutEnd.Y;
                        data[i].StartY = dVal;
                    }
                    else
                    {
                        data[i].ShadowStartX = dVal = data[i - 1].ShadowEndX;
                        data[i].StartX = dVal;
                        data[i].ShadowStartY = dVal = data[i - 1].ShadowEndY;
                        data[i].StartY = dVal;
                    }

                    if ((data[i + 1].LeadInType != Constants.LeadType.None) && data[i + 1].LeadInLengthOrRadius > 0)
                    {
                        data[i].ShadowEndX = dVal = data[i + 1].LeadInStart.X;
                        data[i].EndX = dVal;
                        data[i].ShadowEndY = dVal = data[i + 1].LeadInStart.Y;
                        data[i].EndY = dVal;
                    }
                    else
                    {
                        data[i].ShadowEndX = dVal = data[i + 1].ShadowStartX;
                        data[i].EndX = dVal;
                        data[i].ShadowEndY = dVal = data[i + 1].ShadowStartY;
                        data[i].EndY = dVal;
                    }
                    data[i].Angle = Geometry.Angle(1, new Point(data[i].ShadowStartX, data[i].ShadowStartY), new Point(data[i].ShadowEndX, data[i].ShadowEndY));
                    data[i].Length = Geometry.LineLength(data[i].ShadowStartX, data[i].ShadowStartY, data[i].ShadowEndX, data[i].ShadowEndY);
                }
                else if (i == 0 && data[i].Type == Data.Shape.Rapid)
                {
                    // A rapid at index 0 has no predecessor, so it starts at startPoint; its end
                    // follows the same rule as above.
                    data[i].ShadowStartX = dVal = startPoint.X;
                    data[i].StartX = dVal;
                    data[i].ShadowStartY = dVal = startPoint.Y;
                    data[i].StartY = dVal;

                    if ((data[i + 1].LeadInType != Constants.LeadType.None) && data[i + 1].LeadInLengthOrRadius > 0)
                    {
                        data[i].ShadowEndX = dVal = data[i + 1].LeadInStart.X;
                        data[i].EndX = dVal;
                        data[i].ShadowEndY = dVal = data[i + 1].LeadInStart.Y;
                        data[i].EndY = dVal;
                    }
                    else
                    {
                        data[i].ShadowEndX = dVal = data[i + 1].ShadowStartX;
                        data[i].EndX = dVal;
                        data[i].ShadowEndY = dVal = data[i + 1].ShadowStartY;
                        data[i].EndY = dVal;
                    }
                    data[i].Angle = Geometry.Angle(1, new Point(data[i].ShadowStartX, data[i].ShadowStartY), new Point(data[i].ShadowEndX, data[i].ShadowEndY));
                    data[i].Length = Geometry.LineLength(data[i].ShadowStartX, data[i].ShadowStartY, data[i].ShadowEndX, data[i].ShadowEndY);
                }

                //Merge
                if (i > 0 && data[i - 1].Type == Data.Shape.Rapid && data[i].Type == Data.Shape.Rapid)
                {
                    // The previous rapid was already joined, so extending it to the current
                    // rapid's end covers both moves with a single rapid, and its Angle and Length
                    // are recomputed for the longer span.
                    data[i - 1].EndX = data[i].EndX;
                    data[i - 1].EndY = data[i].EndY;
                    data[i - 1].ShadowEndX = data[i].ShadowEndX;
                    data[i - 1].ShadowEndY = data[i].ShadowEndY;
                    data[i - 1].Angle = Geometry.Angle(1, new Point(data[i - 1].ShadowStartX, data[i - 1].ShadowStartY), new Point(data[i - 1].ShadowEndX, data[i - 1].ShadowEndY));
                    data[i - 1].Length = Geometry.LineLength(data[i - 1].ShadowStartX, data[i - 1].ShadowStartY, data[i - 1].ShadowEndX, data[i - 1].ShadowEndY);

                    // After the removal, i-- and the loop's ++i bring i back to the same index.
                    // Example: [R1 A→B, R2 B→C, L, M] becomes [R1 A→C, L, M], and index 1, where
                    // R2 was, now holds L for the next pass.
                    data.Remove(data[i]);
                    i--;
                }

            }

            // This second pass runs after the merging, so the indices handed to SetCurr refer to
            // the final list.
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].SubEvents.Count > 0)
                {
                    if (i == 0)
                    {
                        FixRapids(data[i].SubEvents, startPoint);
                    }
                    else
                    {
                        // A container's first sub-event starts where the previous entry of this
                        // list ends, so SetCurr supplies the start point for the recursion.
                        FixRapids(data[i].SubEvents, SetCurr(data, i));
                    }
                }
            }
        }

        

        /// <summary>
        /// Flattens like InlineSubEvents, but leaf events come back as clones, and the comments of
        /// containers and of expanded group markers are carried onto the event that follows, joined
        /// with "\n;". The input's comments are edited before the recursion or the next iteration
        /// and then restored from saved copies; expanded group markers are added as the same
        /// instances, not as clones.
        /// </summary>
        public static List<Data> InlineSubEventsWithComments(List<Data> data)
        {
            List<Data> ret = new List<Data>();
            // Carries the next event's original comment from the iteration that handles an
            // expanded group or group end to the restore at the end of the following iteration.
            string oldGroupEndComment = "";
            for (int i = 0; i < data.Count; i++)
            {
                switch (data[i].Type)
                {
                    case Data.Shape.Header:
                    case Data.Shape.Rapid:
                    case Data.Shape.Line:
                    case Data.Shape.Arc:
                    case Data.Shape.Circ:
                    case Data.Shape.Rect:
                    case Data.Shape.EndProg:
                    case Data.Shape.Bezier:
                        // Leaf events are cloned, so a comment prefixed onto an input event stays
                        // with the clone after the input's comment is restored.
                        ret.Add(data[i].Clone());
                        break;
                    case Data.Shape.Group:
                    // A collapsed group or group end is flattened like a repeat, through the goto
                    // below. An expanded one is kept, and its comment is prefixed onto the next
                    // event's comment. A comment saved for this event by an expanded group before
                    // it is kept, so that it is put back at the end of this pass.
                    case Data.Shape.GroupEnd:
                        if (data[i].Collapsed)
                        {
                            goto case Data.Shape.Repeat;
                        }
                        // When the group is the last entry, data[i + 1] throws, the catch clears
                        // the saved comment, and finally still adds the marker.
                        try
                        {
                            oldGroupEndComment = data[i + 1].PostComment;
                            // Example: a group commented "G" followed by an event commented "N"
                            // leaves that event with "G\n;N" until the restore at the end of the
                            // next iteration.
                            data[i + 1].PostComment = data[i].PostComment + "\n;" + data[i + 1].PostComment;
                        }
                        catch
                        {
                            oldGroupEndComment = "";
                        }
                        finally
                        {
                            ret.Add(data[i]);
                        }
                        break;
                    case Data.Shape.Repeat:
                    case Data.Shape.Rotate:
                    case Data.Shape.Mirror:
                    case Data.Shape.Nest:
                    case Data.Shape.Unmodifiable:
                        // SubEvents[0] is read outside the try, so a container with no sub-events
                        // throws here instead of being passed over.
                        var tempComment = data[i].SubEvents[0].PostComment;
                        try
                        {
                            // The flattening drops the container itself, so its comment moves onto
                            // the first sub-event's comment, which the recursion then clones.
                            data[i].SubEvents[0].PostComment = data[i].PostComment + "\n;" + data[i].SubEvents[0].PostComment;
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // For Mirror, the lead directions of circle sub-events are flipped on
                            // clones, so the originals keep theirs. A LeadInDir of None becomes
                            // CCW, so flipping twice does not return None.
                            List<Data> subEvents = data[i].SubEvents;
                            if (data[i].Type == Data.Shape.Mirror)
                            {
                                // These clones are taken after the comment prefix above, so they
                                // carry it too.
                                subEvents = subEvents.ConvertAll(subEvent => subEvent.Clone());
                                foreach (Data subEvent in subEvents)
                                {
                                    if (subEvent.Type == Data.Shape.Circ)
                                    {
                                        if (subEvent.LeadInDir == Constants.Direction.None)
                                        {
                                            subEvent.LeadInDir = Constants.Direction.CCW;
                                        }
                                        else if (subEvent.LeadInDir == Constants.Direction.CCW)
                                        {
                                            subEvent.LeadInDir = Constants.Direction.CW;
                                        }
                                        else if (subEvent.LeadInDir == Constants.Direction.CW)
                                        {
                                            subEvent.LeadInDir = Constants.Direction.CCW;
                                        }

                                        // LeadOutDir is a string; only "CW" and "CCW" are swapped,
                                        // and any other value stays as it is.
                                        if (subEvent.LeadOutDir == "CW")
                                        {
                                            subEvent.LeadOutDir = "CCW";
                                        }
                                        else if (subEvent.LeadOutDir == "CCW")
                                        {
                                            subEvent.LeadOutDir = "CW";
                                        }
                                    }
                                }
                            }


                            // For Mirror the recursion runs over the flipped clones; for the other
                            // containers it runs over the original sub-events.
                            ret.AddRange(InlineSubEventsWithComments(subEvents));
                            // Restores the first sub-event's original comment on the input; for
                            // Mirror that is the original object, not the flipped clone that was
                            // flattened.
                            data[i].SubEvents[0].PostComment = tempComment;
                        }
                        break;
                }
                // At i == 0, data[i - 1] throws and the empty catch ignores it. This block puts
                // back the comment that was changed while handling a preceding expanded group or
                // group end, an empty one included. A collapsed one changed no comment.
                try
                {
                    if (data[i - 1].Type == Data.Shape.Group || data[i - 1].Type == Data.Shape.GroupEnd)
                    {
                        if (!data[i - 1].Collapsed)
                        {
                            data[i].PostComment = oldGroupEndComment;
                        }
                    }
                }
                catch
                {

                }
            }
            return ret;
        }

        /// <summary>
        /// Paints the element through a VisualBrush into a rectangle at (0, 0) sized to its current
        /// RenderSize, then renders that drawing into a 96-DPI Pbgra32 bitmap. Width and height are
        /// truncated to whole pixels, so a width of 120.7 gives 120 pixels, and layout must already
        /// have given the element a size.
        /// </summary>
        public static BitmapSource ConvertToBitmapSource(UIElement element)
        {
            var target = new RenderTargetBitmap((int)(element.RenderSize.Width), (int)(element.RenderSize.Height), 96, 96, PixelFormats.Pbgra32);
            var brush = new VisualBrush(element);
            var visual = new DrawingVisual();
            var drawingContext = visual.RenderOpen();
            drawingContext.DrawRectangle(brush, null, new Rect(new Point(0, 0), new Point(element.RenderSize.Width, element.RenderSize.Height)));
            // A DrawingContext's content is kept by the visual only once Close is called, so Close
            // must come before Render.
            drawingContext.Close();
            target.Render(visual);
            return target;
        }

        /// <summary>
        /// Builds a straight cut between two points with center kerf, no lead-in and a CW lead
        /// direction; screen and shadow coordinates are set equal, and Angle and Length come from
        /// the same points.
        /// </summary>
        public static Data LineBetweenTwoPoints(Point startPoint, Point endPoint)
        {
            Data lineEvent = new Data();
            lineEvent.Type = Data.Shape.Line;
            lineEvent.PostComment = "--- Line ---";
            lineEvent.KerfOff = "Center";
            lineEvent.LeadInDir = Constants.Direction.CW;
            lineEvent.LeadInType = Constants.LeadType.None;
            lineEvent.StartX = lineEvent.ShadowStartX = startPoint.X;
            lineEvent.StartY = lineEvent.ShadowStartY = startPoint.Y;
            lineEvent.EndX = lineEvent.ShadowEndX = endPoint.X;
            lineEvent.EndY = lineEvent.ShadowEndY = endPoint.Y;
            lineEvent.Angle = Geometry.Angle(1, new Point(lineEvent.StartX, lineEvent.StartY), new Point(lineEvent.EndX, lineEvent.EndY));
            lineEvent.Length = Geometry.LineLength(lineEvent.StartX, lineEvent.StartY, lineEvent.EndX, lineEvent.EndY);

            return lineEvent;
        }

        /// <summary>
        /// Same construction for a rapid, with no kerf or lead settings assigned.
        /// </summary>
        public static Data RapidBetweenTwoPoints(Point startPoint, Point endPoint)
        {
            Data lineEvent = new Data();
            lineEvent.Type = Data.Shape.Rapid;
            lineEvent.PostComment = "--- Rapid ---";
            lineEvent.StartX = lineEvent.ShadowStartX = startPoint.X;
            lineEvent.StartY = lineEvent.ShadowStartY = startPoint.Y;
            lineEvent.EndX = lineEvent.ShadowEndX = endPoint.X;
            lineEvent.EndY = lineEvent.ShadowEndY = endPoint.Y;
            lineEvent.Angle = Geometry.Angle(1, new Point(lineEvent.StartX, lineEvent.StartY), new Point(lineEvent.EndX, lineEvent.EndY));
            lineEvent.Length = Geometry.LineLength(lineEvent.StartX, lineEvent.StartY, lineEvent.EndX, lineEvent.EndY);

            return lineEvent;
        }

        /// <summary>
        /// points[0] is the start, and every later point, control points and end alike, goes into
        /// EventBezierPoints, which is the layout the evaluators below expect, with the start
        /// passed separately. Example: four points S, C1, C2, E give Degree 3, EventBezierPoints
        /// [C1, C2, E] and an end of E. At least one point is needed.
        /// </summary>
        public static Data CreateBezierEvent(List<Point> points)
        {
            Data ret = new Data();
            ret.Type = Data.Shape.Bezier;

            ret.Degree = points.Count - 1;
            ret.ShadowStartX = ret.StartX = points[0].X;
            ret.ShadowStartY = ret.StartY = points[0].Y;
            for(int i = 1; i < points.Count; i++)
            {
                ret.EventBezierPoints.Add(points[i]);
            }
            ret.ShadowEndX = ret.EndX = points[points.Count - 1].X;
            ret.ShadowEndY = ret.EndY = points[points.Count - 1].Y;
            return ret;
        }

        /// <summary>
        /// Evaluates a cubic Bezier at time t with the Bernstein weights, which sum to 1: t = 0
        /// gives startPoint and t = 1 gives points[2]. Example: at t = 0.5 the weights are 0.125,
        /// 0.375, 0.375 and 0.125. points must hold at least three entries.
        /// </summary>
        public static Point GetPointOfCubicBezierCurve(List<Point> points, Point startPoint, double time)
        {
            double B0 = (Math.Pow(1 - time, 3));
            double B1 = (3 * Math.Pow(1 - time, 2) * time);
            double B2 = (3 * (1 - time) * Math.Pow(time, 2));
            double B3 = Math.Pow(time, 3);

            var x = startPoint.X * B0 + points[0].X * B1 + points[1].X * B2 + points[2].X * B3;
            var y = startPoint.Y * B0 + points[0].Y * B1 + points[1].Y * B2 + points[2].Y * B3;
            return new Point(x, y);
        }
        /// <summary>
        /// Quadratic counterpart: points[0] is the control point and points[1] is the end; at t =
        /// 0.5 the weights are 0.25, 0.5 and 0.25.
        /// </summary>
        public static Point GetPointOfQuadraticBezierCurve(List<Point> points, Point startPoint, double time)
        {
            double B0 = Math.Pow(1 - time, 2);
            double B1 = 2 * (1 - time) * time;
            double B2 = Math.Pow(time, 2);
            var x = B0 * startPoint.X + B1 * points[0].X + B2 * points[1].X;
            var y = B0 * startPoint.Y + B1 * points[0].Y + B2 * points[1].Y;

            return new Point(x, y);
        }
        /// <summary>
        /// Returns a new list without the lines whose start and end coincide within tolerance, and
        /// without arcs that coincide the same way unless ArcAngle is exactly 360, so a full-circle
        /// arc stays. Every other type is kept, and the kept entries are the same instances.
        /// </summary>
        public static List<Data> RemoveSinglePointsFrom(List<Data> workingDataSet, double tolerance = 1e-9)
        {
            List<Data> result = new List<Data>();
            for (int i = 0; i < workingDataSet.Count; i++)
            {
                switch (workingDataSet[i].Type)
                {
                    case Data.Shape.Line:
                        {
                            if (Geometry.PointsEqual(new Point(workingDataSet[i].ShadowStartX, workingDataSet[i].ShadowStartY), new Point(workingDataSet[i].ShadowEndX, workingDataSet[i].ShadowEndY), tolerance))
                            {
                                // continue inside the switch moves on to the next loop pass, so
                                // the Add below is skipped.
                                continue;
                            }
                        }
                        break;

                    case Data.Shape.Arc:
                        {
                            if (Geometry.PointsEqual(new Point(workingDataSet[i].ShadowStartX, workingDataSet[i].ShadowStartY), new Point(workingDataSet[i].ShadowEndX, workingDataSet[i].ShadowEndY), tolerance) && workingDataSet[i].ArcAngle != 360)
                            {
                                continue;
                            }
                        }
                        break;
                    
                }

                result.Add(workingDataSet[i]);
            }
            return result;
        }
        /// <summary>
        /// Steps back while the preceding positional event is listed in the last element's skip
        /// list. It then returns the position as seen from the first unskipped predecessor. When
        /// every predecessor is skipped, it stops at index 0 and returns where the first event
        /// starts.
        /// </summary>
        public static Point SetCurrIgnoringSkippedEvents(List<Data> data, int currEvent)
        { 
            
            Data previousEvent = GetLastPositionEvent(data, currEvent);
            int controlIndex = currEvent;
            // Example: with currEvent 5 and the UIDs of events 4 and 3 in the skip list,
            // controlIndex goes to 4 and then to 3; the predecessor data[2] is not skipped, and
            // SetCurr(data, 3) returns where data[2] ends.
            while (controlIndex > 0 && data[data.Count - 1].SkipEventList.Contains(previousEvent.UID))
            {
                controlIndex--;
                previousEvent = GetLastPositionEvent(data, controlIndex);
            }
            return SetCurr(data, controlIndex);
        }

        /// <summary>
        /// Looks only at top-level entries and returns the first match, or -1. Because
        /// UpdateSubEventEventNumber gives sub-events their container's number, a number found
        /// inside a container maps to the container's index.
        /// </summary>
        public static int GetIndexFromEventNumber(List<Data> data, int eventNumber)
        {
            for(int i = 0; i < data.Count;i++)
            {
                if (data[i].EventNumber == eventNumber)
                    return i;
            }
            return -1;
        }


        /// <summary>
        /// Returns a copy in which each collapsed group is opened: the group stays as an expanded
        /// marker and its sub-events follow it directly. The loop also visits the inserted entries,
        /// so collapsed groups nested inside are opened in turn. Once any group is opened, indices
        /// in the result differ from those in data.
        /// </summary>
        public static List<Data> ExpandAllGroups(List<Data> data)
        {
            List<Data> ret = new List<Data>();
            for (int i = 0; i < data.Count; i++)
            {
                ret.Add(data[i].Clone());
            }

            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Type == Data.Shape.Group)
                {
                    if (ret[i].Collapsed)
                    {
                        ret[i].Collapsed = false;
                        // The sub-events are inserted before the group's list is cleared, and the
                        // inserted entries are the same objects held in the cloned group's list.
                        ret.InsertRange(i + 1, ret[i].SubEvents);
                        ret[i].SubEvents.Clear();
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Searches top-level entries only and returns the first match, or -1.
        /// </summary>
        public static int GetEventNumberFromUID(List<Data> data, int uid)
        {
            for(int i = 0; i < data.Count; i++)
            {
                if (data[i].UID == uid)
                    return data[i].EventNumber;
            }
            return -1;
        }

        /// <summary>
        /// Searches top-level entries only and returns the first match, or -1; with shared event
        /// numbers, this gives the UID of the container.
        /// </summary>
        public static int GetUIDFromEventNumber(List<Data> data, int eventNumber)
        {
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].EventNumber == eventNumber)
                    return data[i].UID;
            }
            return -1;
        }

        /// <summary>
        /// Looks only at the entry directly before currentEvent: a line or arc passes on its kerf
        /// offset, and any other type, or a currentEvent of 0, gives "Center".
        /// </summary>
        public static string GetLastKerfOffset(List<Data> data, int currentEvent)
        {
            if (currentEvent > 0)
            {
                if (data[currentEvent - 1].Type == Data.Shape.Line || data[currentEvent - 1].Type == Data.Shape.Arc)
                {
                    return data[currentEvent - 1].KerfOff;
                }
            }
            return "Center";
        }
        /// <summary>
        /// currentEvent is an index into the list with every collapsed group opened, not into data.
        /// The entry before it decides the result, with "100" as the default for other types or for
        /// index 0, and each call clones the whole top level.
        /// </summary>
        public static string GetLastFeedrateOverridePercentage(List<Data> data, int currentEvent)
        {
            List<Data> dat = HelperFunctions.ExpandAllGroups(data);
            if (currentEvent > 0)
            {
                if (dat[currentEvent - 1].Type == Data.Shape.Line || dat[currentEvent - 1].Type == Data.Shape.Arc || dat[currentEvent - 1].Type == Data.Shape.Circ || dat[currentEvent - 1].Type == Data.Shape.Rect || dat[currentEvent - 1].Type == Data.Shape.Unmodifiable)
                {
                    return dat[currentEvent - 1].FeedrateOverridePercentage.ToString();
                }
            }
            return "100";
        }

        /// <summary>
        /// RectFrameCentX/Y hold the point named by RectFramePosType, and the center lies half the
        /// length away along X and half the width away along Y. For UpperLeft the center lies to
        /// the right and below, with Y growing upward: length 10, width 4 and an upper-left point
        /// of (0, 0) give (5, -2). A position type not listed gives (0, 0).
        /// </summary>
        public static Point GetCenterPointOfRect(Data recData)
        {
            double halfLength = recData.RectFrameLength / 2;
            double halfWidth = recData.RectFrameWidth / 2;
            switch (recData.RectFramePosType)
            {
                case Constants.PositionTypes.Center:
                    return new Point(recData.RectFrameCentX, recData.RectFrameCentY);


                case Constants.PositionTypes.UpperLeft:
                    return new Point(recData.RectFrameCentX + (halfLength), recData.RectFrameCentY - halfWidth);


                case Constants.PositionTypes.UpperRight:
                    return new Point(recData.RectFrameCentX - (halfLength), recData.RectFrameCentY - halfWidth);


                case Constants.PositionTypes.LowerLeft:
                    return new Point(recData.RectFrameCentX + (halfLength), recData.RectFrameCentY + halfWidth);


                case Constants.PositionTypes.LowerRight:
                    return new Point(recData.RectFrameCentX - (halfLength), recData.RectFrameCentY + halfWidth);


            }
            return new Point();
        }

        /// <summary>
        /// Reverses the contour in place and returns the same object, so the caller's list changes
        /// too. All values are read into locals before any write, so the swap also holds when there
        /// is only one sub-event.
        /// </summary>
        public static Data ReverseDirectionOfSubEvents(Data data)
        {
            // After Reverse, index Count - 1 holds the old first sub-event and index 0 holds the
            // old last. The new first takes the old first's lead-in type, with its lead-in length
            // set to the old first's lead-out length and its lead-out length set to the old
            // first's lead-in length; the new last takes the same three values from the old last.
            // SubEvents must not be empty.
            data.SubEvents.Reverse();

            Constants.LeadType lastLeadInType = data.SubEvents[data.SubEvents.Count - 1].LeadInType;
            double lastLeadOutLength = data.SubEvents[data.SubEvents.Count - 1].LeadOutLengthOrRadius;
            double lastLeadInLength = data.SubEvents[data.SubEvents.Count - 1].LeadInLengthOrRadius;

            Constants.LeadType firstLeadInType = data.SubEvents[0].LeadInType;
            double firstLeadOutLength = data.SubEvents[0].LeadOutLengthOrRadius;
            double firstLeadInLength = data.SubEvents[0].LeadInLengthOrRadius;


            data.SubEvents[0].LeadInType = lastLeadInType;
            data.SubEvents[0].LeadInLengthOrRadius = lastLeadOutLength;
            data.SubEvents[0].LeadOutLengthOrRadius = lastLeadInLength;

            data.SubEvents[data.SubEvents.Count - 1].LeadInType = firstLeadInType;
            data.SubEvents[data.SubEvents.Count - 1].LeadInLengthOrRadius = firstLeadOutLength;
            data.SubEvents[data.SubEvents.Count - 1].LeadOutLengthOrRadius = firstLeadInLength;

            // Each sub-event is turned around by swapping its start and end, on screen and shadow
            // fields alike; the shape-specific fields are then brought in line with the new
            // direction.
            for (int i = 0; i < data.SubEvents.Count; i++)
            {
                double endX = data.SubEvents[i].EndX;
                double endY = data.SubEvents[i].EndY;
                double shadowEndX = data.SubEvents[i].ShadowEndX;
                double shadowEndY = data.SubEvents[i].ShadowEndY;

                double startX = data.SubEvents[i].StartX;
                double startY = data.SubEvents[i].StartY;
                double shadowStartX = data.SubEvents[i].ShadowStartX;
                double shadowStartY = data.SubEvents[i].ShadowStartY;

                data.SubEvents[i].StartX = endX;
                data.SubEvents[i].StartY = endY;
                data.SubEvents[i].ShadowStartX = shadowEndX;
                data.SubEvents[i].ShadowStartY = shadowEndY;

                data.SubEvents[i].EndX = startX;
                data.SubEvents[i].EndY = startY;
                data.SubEvents[i].ShadowEndX = shadowStartX;
                data.SubEvents[i].ShadowEndY = shadowStartY;
                switch (data.SubEvents[i].Type)
                {
                    case Data.Shape.Line:
                        {

                            // A line only needs its angle recomputed, since its length does not
                            // change when the ends swap.
                            data.SubEvents[i].Angle = Geometry.Angle(1, new Point(data.SubEvents[i].ShadowStartX, data.SubEvents[i].ShadowStartY), new Point(data.SubEvents[i].ShadowEndX, data.SubEvents[i].ShadowEndY));
                        }
                        break;
                    case Data.Shape.Arc:
                        {
                            // Any ArcDir other than "CW" becomes "CW".
                            if (data.SubEvents[i].ArcDir == "CW")
                            {
                                data.SubEvents[i].ArcDir = "CCW";
                            }
                            else
                            {
                                data.SubEvents[i].ArcDir = "CW";
                            }
                            // The Bezier approximation is recomputed from the swapped shadow
                            // points, the center, the radius, the angle and the new direction, so
                            // the drawn arc runs the new way.
                            data.SubEvents[i].EventBezierPoints = ArcCalc.CalculateBezierPoints(new Point(data.SubEvents[i].ArcCentX, data.SubEvents[i].ArcCentY), new Point(data.SubEvents[i].ShadowStartX, data.SubEvents[i].ShadowStartY), new Point(data.SubEvents[i].ShadowEndX, data.SubEvents[i].ShadowEndY), data.SubEvents[i].ArcRad, data.SubEvents[i].ArcAngle, data.SubEvents[i].ArcDir == "CW");

                        }
                        break;
                    case Data.Shape.Circ:
                        {
                            // Circles and rectangles are reversed in place by their own helpers,
                            // which return the same instance.
                            data.SubEvents[i] = ReverseCircle(data.SubEvents[i]);
                        }
                        break;
                    case Data.Shape.Rect:
                        {
                            data.SubEvents[i] = ReverseRectangle(data.SubEvents[i]);
                        }
                        break;
                    case Data.Shape.Bezier:
                        {
                            // EventBezierPoints holds the control points and then the end. Example
                            // for a cubic from S to E: [C1, C2, E] reversed is [E, C2, C1]; the
                            // new end, now S after the swap above, is appended, and the leading E,
                            // now the start, is removed, leaving [C2, C1, S].
                            data.SubEvents[i].EventBezierPoints.Reverse();
                            data.SubEvents[i].EventBezierPoints.Add(new Point(data.SubEvents[i].ShadowEndX, data.SubEvents[i].ShadowEndY));
                            data.SubEvents[i].EventBezierPoints.RemoveAt(0);
                        }
                        break;
                }
            }
            return data;
        }

        /// <summary>
        /// Flips CutDir in place; any value other than "CW" becomes "CW". Start, end and lead
        /// fields are left unchanged.
        /// </summary>
        public static Data ReverseCircle(Data circle)
        {
            if (circle.CutDir == "CW")
            {
                circle.CutDir = "CCW";
            }
            else
            {
                circle.CutDir = "CW";
            }

            return circle;
        }

        /// <summary>
        /// Flips CutDir, then for each of the four corners swaps the corner's start and end and
        /// recomputes its 90-degree Bezier approximation in the new direction. The corner arrays
        /// must hold at least four entries.
        /// </summary>
        public static Data ReverseRectangle(Data rec)
        {
            if (rec.CutDir == "CW")
            {
                rec.CutDir = "CCW";
            }
            else
            {
                rec.CutDir = "CW";
            }

            for (int i = 0; i < 4; i++)
            {
                ref Point temp1 = ref rec.ShadowRecCornersStart[i];
                ref Point temp2 = ref rec.ShadowRecCornersEnd[i];
                // Point is a struct, so swap1 and swap2 are copies taken before the writes through
                // temp1 and temp2, and the second write does not see the first.
                Point swap1 = rec.ShadowRecCornersEnd[i];
                Point swap2 = rec.ShadowRecCornersStart[i];

                temp1 = swap1;
                temp2 = swap2;

                rec.RecCornersBezierPoints[i] = ArcCalc.CalculateBezierPoints(rec.ShadowRecCornersCent[i], rec.ShadowRecCornersStart[i], rec.ShadowRecCornersEnd[i], rec.RectFrameCornRad, 90, rec.CutDir == "CW");
            }
            return rec;
        }

        //Prevents dragging values into and out of the spinner
        public static void RemoveDragDropFromTextBoxes(UIElement obj)
        {
            // Follows one fixed layout, from UserControl to Border to Grid to Viewboxes to
            // StackPanels to TextBoxes, and at each level only the expected child type is
            // followed; anything else ends that branch without action.
            if (obj is UserControl)
            {
                if (((UserControl)obj).Content is Border)
                    RemoveDragDropFromTextBoxes((Border)((UserControl)obj).Content);
                return;
            }

            if (obj is Border)
            {
                if (((Border)obj).Child is Grid)
                    RemoveDragDropFromTextBoxes((Grid)((Border)obj).Child);
                return;
            }

            if (obj is Grid)
            {
                foreach(UIElement childElement in ((Grid)obj).Children)
                {
                    if (childElement is Viewbox)
                        RemoveDragDropFromTextBoxes((Viewbox)childElement);
                }
                return;
            }

            if (obj is Viewbox)
            {
                if (((Viewbox)obj).Child is StackPanel)
                    RemoveDragDropFromTextBoxes((StackPanel)((Viewbox)obj).Child);
                return;
            }

            if (obj is StackPanel)
            {
                foreach (UIElement childElement in ((StackPanel)obj).Children)
                {
                    if (childElement is TextBox)
                        DataObject.AddCopyingHandler((TextBox)childElement, delegate (object sender, DataObjectCopyingEventArgs e) { if (e.IsDragDrop) { e.CancelCommand(); } });
                }
                return;
            }

            if (obj is TextBox)
            {
                // A TextBox passed in directly gets the same handler.
                DataObject.AddCopyingHandler((TextBox)obj, delegate (object sender, DataObjectCopyingEventArgs e) { if (e.IsDragDrop) { e.CancelCommand(); } });
            }

            return;
        }

        /// <summary>
        /// Returns translated clones of events, shifted by incrementX and incrementY, with the
        /// rapids rejoined afterwards; each event is cloned before any change is made.
        /// </summary>
        public static List<Data> TranslateEvents(List<Data> events, double incrementX, double incrementY)
        {
            List<Data> ret = new List<Data>();
            for (int i = 0; i < events.Count; i++)
            {
                Data newData = events[i].Clone();

                if (newData.SubEvents.Count > 0)
                {
                    // A container's sub-events are replaced by the translated result of flattening
                    // the clone, so nested containers come back as one flat level under it.
                    List<Data> subEvents = TranslateEvents(InlineSubEvents(new List<Data> { newData }), incrementX, incrementY);
                    newData.SubEvents = subEvents;
                
                }
                // Start and end points are shifted for every type except None and Group; the
                // switch below then shifts the extra fields each shape adds.
                if(newData.Type != Data.Shape.None && newData.Type != Data.Shape.Group)
                {
                    newData = RepeatMenuViewModel.TranslateStartAndEnd(newData, incrementX, incrementY);
                }
                switch (newData.Type)
                {
                    case Data.Shape.Rapid:
                    case Data.Shape.Line:
                        {
                            newData = RepeatMenuViewModel.TranslateFourthAxis(newData, 0);
                        }
                        break;

                    case Data.Shape.Arc:
                        {
                            newData = RepeatMenuViewModel.TranslateArc(newData, incrementX, incrementY);
                        }
                        break;

                    case Data.Shape.Circ:
                        {
                            newData = RepeatMenuViewModel.TranslateCirc(newData, incrementX, incrementY);
                        }
                        break;

                    case Data.Shape.Rect:
                        {
                            newData = RepeatMenuViewModel.TranslateRect(newData, incrementX, incrementY);
                        }
                        break;
                    case Data.Shape.Bezier:
                        {
                            newData = RepeatMenuViewModel.TranslateBezier(newData, incrementX, incrementY);
                        }
                        break;
                }

                // The lead tests read the original event, not the clone, and the lead-out test
                // uses the lead-in type, as elsewhere in the file.
                if ((events[i].LeadInType != Constants.LeadType.None && events[i].LeadInLengthOrRadius > 0))
                {
                    newData = RepeatMenuViewModel.TranslateLeadIn(newData, incrementX, incrementY);
                }
                if ((events[i].LeadInType != Constants.LeadType.None && events[i].LeadOutLengthOrRadius > 0))
                {
                    newData = RepeatMenuViewModel.TranslateLeadOut(newData, incrementX, incrementY);
                }
                if (newData.ConnRad > 0)
                {
                    // TranslateConnRad is given the original list and the index along with the
                    // clone.
                    newData = RepeatMenuViewModel.TranslateConnRad(newData, incrementX, incrementY, events, i);
                }

                ret.Add(newData);
            }
            // The rapids are fixed once every element is present, so each rapid is joined to its
            // neighbours. A rapid in first position keeps its own translated start.
            if (ret.Count > 0)
                FixRapids(ret, new Point(ret[0].ShadowStartX, ret[0].ShadowStartY));
            
            return ret;
        }

        /// <summary>
        /// Picks the lead-in direction and kerf side for a frame from its type and cut direction,
        /// where any cutDirection other than "CW" counts as counterclockwise. Outside gives CCW
        /// with Left for a CW cut and CW with Right otherwise; Inside gives CW with Right for a CW
        /// cut and CCW with Left otherwise; Center keeps CW and "Center".
        /// </summary>
        public static (Constants.Direction, string) CheckLeadInDirAndKerfOffsetForFrame(Constants.FrameTypes frameType, string cutDirection)
        {
            Constants.Direction d = Constants.Direction.CW;
            string s = "Center";

            if (frameType == Constants.FrameTypes.Outside)
            {
                if (cutDirection == "CW")
                {
                    d = Constants.Direction.CCW;
                }
                else
                {
                    d = Constants.Direction.CW;
                }

            }
            else if (frameType == Constants.FrameTypes.Inside)
            {
                if (cutDirection == "CW")
                {
                    d = Constants.Direction.CW;
                }
                else
                {
                    d = Constants.Direction.CCW;
                }

            }

            // A frame type other than Center or Inside falls to the else below and gets the
            // Outside kerf sides, while its lead direction stays at the CW default unless it is
            // Outside.
            if (frameType == Constants.FrameTypes.Center)
            {
                s = "Center";
            }
            else if (frameType == Constants.FrameTypes.Inside)
            {
                if (cutDirection == "CW")
                {
                    s = "Right";
                }
                else
                {
                    s = "Left";
                }

            }
            else
            {
                if (cutDirection == "CW")
                {
                    s = "Left";
                }
                else
                {
                    s = "Right";
                }
            }
            return (d, s);
        }

        // From https://stackoverflow.com/questions/57061605/getting-the-real-key-from-a-wpf-keyeventargs
        // This fixes a bug with ALT-GR and Keylok where the first key given is System for some reason
        public static Key RealKey(this System.Windows.Input.KeyEventArgs e)
        { // Real key (independent of keyboard layout)
            // When the key event reports System, ImeProcessed or DeadCharProcessed, the pressed
            // key is held in SystemKey, ImeProcessedKey or DeadCharProcessedKey respectively, and
            // that property is returned; otherwise Key is returned.
            return e.Key == System.Windows.Input.Key.System ? e.SystemKey :
                   e.Key == System.Windows.Input.Key.ImeProcessed ? e.ImeProcessedKey :
                   e.Key == System.Windows.Input.Key.DeadCharProcessed ? e.DeadCharProcessedKey :
                   e.Key;
        }
    }
}
