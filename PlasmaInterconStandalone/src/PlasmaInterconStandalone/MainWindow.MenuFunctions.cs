/*
 * Editing actions of the main window that change or leave the job's event list, Context.DataSet:
 * cut, copy and paste through a clipboard that is a stack of stacks, grouping, posting to a CNC
 * program, DXF and SVG import, and the menus for repeat, rotate, mirror, nest and unmodifiable
 * entries. The methods share selectedData (indices read through Min, Max and Reverse), currEvent,
 * currMenu and the clipboard. Each edit first hands a snapshot of the list to editor.SaveState so
 * undo can restore it. It then mutates the list and runs InstructionNumberRecount, Cleanse_Buttons
 * and CheckAllMath before reselecting. Imports parse on a BackgroundWorker, then on completion
 * store the entries, select them and run GroupFunction(true) and GroupAcceptFunction so the
 * imported shapes become one group.
 */
using Svg2Xaml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using PlasmaInterconStandalone.Commands;
using PlasmaInterconStandalone.TeachWindow;
using PlasmaInterconStandalone.MessageBox;
using Type = PlasmaInterconStandalone.MessageBox.RYOMessageBox.MessageBoxType;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    /// 
    public partial class MainWindow : Window
    {

        #region Cut

        /// <summary>
        /// Moves the selected entries onto the clipboard and removes them from the job. Nothing
        /// happens with an empty selection. Entries are cloned as they stand, so unlike copy their
        /// UIDs and group numbers are kept.
        /// </summary>
        private void CutFunction()
        {
            if (selectedData.Count > 0)
            {
                // Deep-cloned snapshot, taken before any removal, so undo brings back the cut
                // entries.
                editor.SaveState(Context.DataSet.Select(objEntity => objEntity.Clone()).ToList());

                // Entries are pushed in selection order, so the top of this stack is the last
                // selected one; PasteFunction reverses that when it pops.
                Stack<Data> cutting = new Stack<Data>();
                foreach (int i in selectedData)
                {
                    cutting.Push(Context.DataSet[i].Clone());
                }
                clipboard.Push(cutting);
                cuttingItems = true;

                // The span of event numbers removed, from the first selected entry to the highest
                // number seen. A collapsed group counts up to its last sub event: selected events
                // 7 and 9, where 9 is a collapsed group whose sub events run to 14, give 7 through
                // 14.
                startRemoved = Context.DataSet[selectedData.Min].EventNumber;
                endRemoved = 0;
                foreach (int i in selectedData)
                {
                    endRemoved = Math.Max(endRemoved, Context.DataSet[i].EventNumber);
                    if (Context.DataSet[i].Type == Data.Shape.Group && Context.DataSet[i].Collapsed)
                    {
                        for (int j = 0; j < Context.DataSet[i].SubEvents.Count; j++)
                        {
                            endRemoved = Math.Max(endRemoved, Context.DataSet[i].SubEvents[j].EventNumber);
                        }
                    }
                }

                // Removing from the highest index down keeps the indices still to be removed
                // pointing at the right entries; removing the lowest first would shift every later
                // one.
                foreach (int i in selectedData.Reverse())
                {
                    Context.DataSet.RemoveAt(i);
                }

                // The F5 label shows how many clipboard entries are waiting, so one cut gives
                // "Paste 1".
                if (currMenu == Menu.Main)
                {
                    f5ButtonContent.Text = string.Format("Paste {0}", clipboard.Count);
                }

                dataModified = true;
                // Read before selectedData.Clear below, which would leave no Min to read. The
                // cursor lands on the slot where the cut block began.
                currEvent = selectedData.Min;
                InstructionNumberRecount();
                Cleanse_Buttons();
                CheckAllMath(true, false);
                selectedData.Clear();
                SelectEvent(currEvent, true);
                HighlightEventOnGraph();
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Pushes copies of the selected events onto the clipboard without changing the job, so no
        /// undo state is saved. Group markers are never copied: copies get a UID from
        /// UndoRedo.ValidateUID and group number 0, so they paste back as loose events.
        /// </summary>
        private void CopyFunction()
        {
            if (selectedData.Count == 0)
            {
                return;
            }

            Stack<Data> copying = new Stack<Data>();

            // A single selected group copies its members rather than itself.
            if (selectedData.Count == 1 && Context.DataSet[selectedData.Min].Type == Data.Shape.Group)
            {
                if (Context.DataSet[selectedData.Min].Collapsed)
                {
                    // For a collapsed group the members come from SubEvents, and the loop stops
                    // one short, so the last sub event is left out.
                    for (int i = 0; i < Context.DataSet[selectedData.Min].SubEvents.Count - 1; i++)
                    {
                        var newEntry = Context.DataSet[selectedData.Min].SubEvents[i].Clone();
                        // Each copy gets a UID from UndoRedo.ValidateUID and a group number of 0,
                        // so a pasted copy does not join the group it came from.
                        newEntry.UID = UndoRedo.ValidateUID(Context.DataSet.ToList(), -1);
                        newEntry.GroupNumber = 0;
                        copying.Push(newEntry);
                    }
                }
                else
                {
                    // For an expanded group the members follow the marker in the list, so the walk
                    // starts after it and stops at the first GroupEnd. It depends on a GroupEnd
                    // coming after the marker.
                    var i = selectedData.Min + 1;
                    while (Context.DataSet[i].Type != Data.Shape.GroupEnd)
                    {
                        var newEntry = Context.DataSet[i].Clone();
                        newEntry.UID = UndoRedo.ValidateUID(Context.DataSet.ToList(), -1);
                        newEntry.GroupNumber = 0;
                        copying.Push(newEntry);
                        i++;
                    }
                }
            }
            else
            {
                // With several events selected, a collapsed group contributes its sub events (all
                // but the last), and other Group and GroupEnd markers are skipped. Every other
                // entry, including a member of an expanded group, is copied on its own with its
                // group number cleared.
                foreach (int i in selectedData)
                {
                    if (Context.DataSet[i].Type == Data.Shape.Group && Context.DataSet[i].Collapsed)
                    {
                        for (int j = 0; j < Context.DataSet[i].SubEvents.Count - 1; j++)
                        {
                            var newEntry = Context.DataSet[i].SubEvents[j].Clone();
                            newEntry.UID = UndoRedo.ValidateUID(Context.DataSet.ToList(), -1);
                            newEntry.GroupNumber = 0;
                            copying.Push(newEntry);
                        }
                    }
                    else if ((Context.DataSet[i].Type != Data.Shape.Group && Context.DataSet[i].Type != Data.Shape.GroupEnd))
                    {
                        var newEntry = Context.DataSet[i].Clone();
                        newEntry.UID = UndoRedo.ValidateUID(Context.DataSet.ToList(), -1);
                        newEntry.GroupNumber = 0;
                        copying.Push(newEntry);
                    }
                }
            }

            clipboard.Push(copying);

            if (currMenu == Menu.Main)
            {
                f5ButtonContent.Text = string.Format("Paste {0}", clipboard.Count);
            }

            // Only the last selected event stays selected after a copy.
            currEvent = selectedData.Max;
            UnselectAllEvents();
            SelectEvent(currEvent, true);
        }
        #endregion

        #region Paste
        /// <summary>
        /// Pops the newest clipboard entry and inserts it through StoreInDataSet, then selects what
        /// was pasted. Repeated pastes take older clipboard entries in turn. An empty clipboard
        /// only shows a message.
        /// </summary>
        private void PasteFunction()
        {
            if (clipboard.Count > 0)
            {
                // Checked before the undo snapshot, so a refused paste leaves no undo step behind.
                if (!CheckLimitations())
                {
                    return;
                }


                editor.SaveState(Context.DataSet.Select(objEntity => objEntity.Clone()).ToList());

                // Enumerating a stack yields the top first, so the list comes out backwards;
                // Reverse restores the cut or copy order. Pushed events 3, 4, 5 come out as 5, 4,
                // 3 and are put back to 3, 4, 5.
                List<Data> paste = clipboard.Pop().ToList();
                paste.Reverse();
                StoreInDataSet(paste);

                if (currMenu == Menu.Main)
                {
                    if (clipboard.Count > 0)
                    {
                        f5ButtonContent.Text = string.Format("Paste {0}", clipboard.Count);
                    }
                    else
                    {
                        // Once the last clipboard entry is used the label drops its count.
                        f5ButtonContent.Text = "Paste";
                    }
                }

                dataModified = true;
                UnselectAllEvents();
                InstructionNumberRecount();
                Cleanse_Buttons();
                CheckAllMath(true, false);
                UnselectAllEvents();
                // Selects the paste.Count events that end at currEvent: three pasted entries with
                // currEvent at 10 select events 8 through 10.
                SelectEventRange(currEvent - paste.Count + 1, currEvent, true);
                HighlightEventOnGraph();
            }
            else
            {
                RYOMessageBox messageBox = new RYOMessageBox("Clipboard is empty", Type.Generic);
                messageBox.ShowDialog();
            }
        }
        #endregion

        #region Post
        /// <summary>
        /// Turns the job into a CNC program. Cutter compensation and the post run on a
        /// BackgroundWorker while a non-modal "Posting..." box stays up. On completion the file is
        /// written, the job is saved, and, when m_skin reports it is constructed, the program is
        /// loaded there and this window is minimized.
        /// </summary>
        private void PostFunction()
        {
            // As in the event menus, there is nothing to post without a job.
            if (string.IsNullOrEmpty(context.FileName))
            {
                new RYOMessageBox("Please Create or Load a File", Type.Generic).ShowDialog();
                return;
            }
            CheckLicenseType();
            if (!CheckLimitations())
            {
                return;
            }

            
            // With its second argument true, CheckAllMath is expected to set the failed field when
            // the geometry doesn't work out, and that stops the post before any background work
            // starts.
            CheckAllMath(true, true);
            if (failed)
            {
                RYOMessageBox message2 = new RYOMessageBox("ERROR\nCould not post", Type.Generic);
                message2.ShowDialog();
                return;
            }
            RYOMessageBox messageBox = new RYOMessageBox("Posting...", Type.Confirm);
            // Created here so the completion handler always has an object to work with, even
            // before DoWork replaces it.
            Post post = new Post();

            BackgroundWorker worker = new BackgroundWorker();
            
            worker.DoWork += (o, e) =>
            {
                // Offsets the path by the kerf width, using the curve tolerance, look-ahead and
                // gap tolerance from the context, and builds the post from the offset data.
                CutterComp cutterComp = new CutterComp(Context.DataSet.ToList(), context.KerfWidth, context.SVGBezierCurveTolerance, context.CutterCompLookAhead, context.CutterCompGapTolerance);
                post = new Post(cutterComp.OffsetData, context, startup.LastFile);
            };

            // BackgroundWorker raises this on the thread that started it, here the UI thread, so
            // it can close the box and change menus directly.
            worker.RunWorkerCompleted += (o, e) =>
            {
                messageBox.Close();
                Cleanse_Buttons();

                currMenu = Menu.Main;
                MainMenuShow();
                // A failure in cutter compensation or the post leaves the placeholder post, so
                // nothing is written or loaded.
                if (e.Error != null)
                {
                    RYOMessageBox message2 = new RYOMessageBox("ERROR\nCould not post", Type.Generic);
                    message2.ShowDialog();
                    return;
                }
                post.WriteToFile();
                // The program was named from the job's name as it was posted; the save below may
                // ask for a new name, and the program loaded is still the one just written.
                string postedName = Context.DataSet[0].FileName;
                SaveAsFunction(null, "Save");
                if (m_skin.IsConstructed())
                {
                    // The program path is the posted name with its last four characters dropped
                    // and ".cnc" added, in the ncFiles folder: a name "job1.abc" gives
                    // "ncFiles\job1.cnc".
                    m_skin.job.Load("ncFiles\\"+ postedName.Substring(0, postedName.Length - 4) + ".cnc", @"C:\cncm");
                    WindowState = WindowState.Minimized;
                }
            };

            // Show is non-modal, so the box stays up while the worker runs and the completion
            // handler closes it.
            messageBox.Show();

            worker.RunWorkerAsync();
        }
        #endregion

        #region Group
        /// <summary>
        /// Wraps the selection in a pair of Group and GroupEnd markers, or adds an empty pair when
        /// nothing is selected. It stamps the new group number on everything between the markers
        /// and opens the group menu. skipCheck is passed as true by the imports, which skip the
        /// math check here.
        /// </summary>
        private void GroupFunction(bool skipCheck = false)
        {
            // As in the event menus, there is nothing to group without a job.
            if (string.IsNullOrEmpty(context.FileName))
            {
                new RYOMessageBox("Please Create or Load a File", Type.Generic).ShowDialog();
                return;
            }
            if (!CanGroup())
            {
                return;
            }

            // The job before the group markers go in, so that an undo can take the group out.
            editor.SaveState(Context.DataSet.Select(objEntity => objEntity.Clone()).ToList());
            dataModified = true;

            Data groupBegin = new Data();
            Data groupEnd = new Data();
            groupBegin.Type = Data.Shape.Group;
            // The first entry holds the highest group number used so far; it is increased here, so
            // a job whose maximum is 3 gets group 4, named "4".
            groupBegin.GroupNumber = ++Context.DataSet[0].MaxGroupNumber;
            groupBegin.GroupName = groupBegin.GroupNumber.ToString();
            groupBegin.KerfOff = "Center";
            groupEnd.Type = Data.Shape.GroupEnd;
            groupEnd.GroupNumber = groupBegin.GroupNumber;
            groupEnd.GroupName = groupBegin.GroupName;
            groupBegin.LeadInDir = groupEnd.LeadInDir = Constants.Direction.Off;
            groupBegin.LeadOutDir = groupEnd.LeadOutDir = "CW";
            groupEnd.KerfOff = "Center";

            if (selectedData.Count > 0)
            {
                // The start marker takes its start point and lead-in from the first selected
                // event, and its end point from the event before it. This needs selectedData.Min
                // to be at least 1.
                groupBegin.ShadowStartX = Context.DataSet[selectedData.Min].ShadowStartX;
                groupBegin.ShadowStartY = Context.DataSet[selectedData.Min].ShadowStartY;
                groupBegin.StartX = Context.DataSet[selectedData.Min].StartX;
                groupBegin.StartY = Context.DataSet[selectedData.Min].StartY;
                groupBegin.LeadInStart = Context.DataSet[selectedData.Min].LeadInStart;
                groupBegin.LeadInType = Context.DataSet[selectedData.Min].LeadInType;
                groupBegin.LeadInLengthOrRadius = Context.DataSet[selectedData.Min].LeadInLengthOrRadius;

                groupBegin.ShadowEndX = Context.DataSet[selectedData.Min - 1].ShadowEndX;
                groupBegin.ShadowEndY = Context.DataSet[selectedData.Min - 1].ShadowEndY;
                groupBegin.EndX = Context.DataSet[selectedData.Min - 1].EndX;
                groupBegin.EndY = Context.DataSet[selectedData.Min - 1].EndY;
                groupBegin.LeadOutEnd = Context.DataSet[selectedData.Min - 1].LeadOutEnd;
                groupBegin.LeadOutLengthOrRadius = Context.DataSet[selectedData.Min - 1].LeadOutLengthOrRadius;

                // The end marker takes its start point from the event after the selection, so the
                // selection must not reach the last entry. Its end point and lead-out come from
                // the last selected event.
                groupEnd.ShadowStartX = Context.DataSet[selectedData.Max + 1].ShadowStartX;
                groupEnd.ShadowStartY = Context.DataSet[selectedData.Max + 1].ShadowStartY;
                groupEnd.StartX = Context.DataSet[selectedData.Max + 1].StartX;
                groupEnd.StartY = Context.DataSet[selectedData.Max + 1].StartY;
                groupEnd.LeadInStart = Context.DataSet[selectedData.Max + 1].LeadInStart;
                groupEnd.LeadInLengthOrRadius = Context.DataSet[selectedData.Max + 1].LeadInLengthOrRadius;

                groupEnd.ShadowEndX = Context.DataSet[selectedData.Max].ShadowEndX;
                groupEnd.ShadowEndY = Context.DataSet[selectedData.Max].ShadowEndY;
                groupEnd.EndX = Context.DataSet[selectedData.Max].EndX;
                groupEnd.EndY = Context.DataSet[selectedData.Max].EndY;
                groupEnd.LeadOutEnd = Context.DataSet[selectedData.Max].LeadOutEnd;
                groupEnd.LeadInType = Context.DataSet[selectedData.Max].LeadInType;
                groupEnd.LeadOutLengthOrRadius = Context.DataSet[selectedData.Max].LeadOutLengthOrRadius;

                // Inserting the start marker shifts the selection down one, so the end marker goes
                // at Max + 2. Selected 4 to 6 gives the start marker at 4, the events at 5 to 7
                // and the end marker at 8.
                Context.DataSet.Insert(selectedData.Min, groupBegin);
                Context.DataSet.Insert(selectedData.Max + 2, groupEnd);
                InstructionNumberRecount();

                // Read after the recount so these are the event numbers the two markers were just
                // given.
                startAdded = Context.DataSet[selectedData.Min].EventNumber;
                endAdded = Context.DataSet[selectedData.Max + 2].EventNumber;
                groupingItems = true;

                currEvent = selectedData.Min;
            }
            else if (currEvent == 0)
            {
                // With nothing selected and the cursor on the first entry, an empty pair goes
                // right after it.
                Context.DataSet.Insert(1, groupBegin);
                Context.DataSet.Insert(2, groupEnd);
                currEvent = 1;
            }
            else
            {
                // Otherwise an empty pair goes just before the last entry. With N entries, the
                // start marker ends at N−1, the end marker at N and the last entry at N+1, so
                // Count − 3 is the start marker's index.
                Context.DataSet.Insert(Context.DataSet.Count - 1, groupBegin);
                Context.DataSet.Insert(Context.DataSet.Count - 1, groupEnd);
                currEvent = Context.DataSet.Count - 3;
            }

            // Every entry from the start marker up to the matching GroupEnd gets the group number,
            // the marker itself included.
            for (int i = currEvent; i < Context.DataSet.Count; i++)
            {
                if (Context.DataSet[i].Type == Data.Shape.GroupEnd && Context.DataSet[i].GroupNumber == groupBegin.GroupNumber)
                {
                    break;
                }
                else
                {
                    Context.DataSet[i].GroupNumber = groupBegin.GroupNumber;
                }
            }

            if (groupingItems)
            {
                if (!skipCheck)
                {
                    CheckAllMath(false, false);
                }
                // Placeholder is taken back out of the list once the selection has been grouped.
                Context.DataSet.Remove(Placeholder);
            }
            InstructionNumberRecount();
            selectedData.Clear();
            GroupMenu();
        }

        /// <summary>
        /// Refuses grouping when the events involved already belong to a group and names them in a
        /// message. Returns true when nothing is selected.
        /// </summary>
        private bool CanGroup()
        {
            // One selected event is judged by currEvent's entry, not by the selected index.
            if (Context.DataSet[currEvent].GroupNumber != 0 && selectedData.Count == 1)
            {
                RYOMessageBox messageBox = new RYOMessageBox("Event #" + (currEvent + 1).ToString() + " is already part of a group", Type.Generic);
                messageBox.ShowDialog();
                return false;
            }
            else if (selectedData.Count > 0)
            {
                List<int> alreadyGrouped = new List<int>();

                foreach (int i in selectedData)
                {
                    if (context.DataSet[i].GroupNumber != 0)
                    {
                        // Messages count events from 1, so index 4 is reported as "Event #5".
                        alreadyGrouped.Add(i + 1);
                    }
                }

                if (alreadyGrouped.Count == 1)
                {
                    RYOMessageBox messageBox = new RYOMessageBox("Event #" + alreadyGrouped[0].ToString() + " is already part of a group", Type.Generic);
                    messageBox.ShowDialog();
                    return false;
                }
                else if (alreadyGrouped.Count > 1)
                {
                    // Only the first and last grouped indices, in selection order, are named in
                    // the message.
                    RYOMessageBox messageBox = new RYOMessageBox("Events #" + alreadyGrouped[0].ToString() + " through #" + alreadyGrouped[alreadyGrouped.Count - 1].ToString() + " are already part of a group", Type.Generic);
                    messageBox.ShowDialog();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Opens the group menu for currEvent. currMenu is set first so RestoreScreen and the later
        /// focus call see the group menu.
        /// </summary>
        private void GroupMenu()
        {
            currMenu = Menu.Group;
            RestoreScreen();
            groupMenu = navigator.LoadGroupMenuViewModel(Context.DataSet.ToList(), currEvent);
            // The focus message goes out once the menu's view has been built and loaded.
            Dispatcher.BeginInvoke(new Action(SetFocusOnFirstElement), System.Windows.Threading.DispatcherPriority.Input);
            // While checking is set the menu is built without changing the button row.
            if (!checking)
            {
                SetButtonsForGroupMenu();
            }
        }
        #endregion

        #region Menus and Edit Buttons
        /// <summary>
        /// Imports a DXF file as one new group. The file is read on a BackgroundWorker with the
        /// working directory set to "C:\Plasma Intercon". Both exits, completion and the
        /// missing-file return, put the directory back.
        /// </summary>
        public void DXFFunction()
        {
            int start;
            CheckLicenseType();
            if (!CheckLimitations())
            {
                return;
            }
            editor.SaveState(Context.DataSet.ToList());

            RYOMessageBox messageBox = new RYOMessageBox("Importing DXF...", Type.Confirm);
            BackgroundWorker worker = new BackgroundWorker();
            DXF dxf = new DXF();
            // The file name is taken before the directory change, and the original directory is
            // kept for restoring.
            string DXFFileName = dxf.GetDXFName();
            string CurrentDirectory = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(@"C:\Plasma Intercon");

            worker.DoWork += (o, e) =>
            {
                // Builds the parsed drawing, using the gap tolerance and its lower bound from the
                // context.
                dxf = new DXF(DXFFileName, 0, context.DXFGapTolerance, context.DXFGapToleranceLowerBound);
            };

            worker.RunWorkerCompleted += (o, e) =>
            {

                Directory.SetCurrentDirectory(CurrentDirectory);
                // A failure in the background work, such as a reader that can't be started, leaves
                // the DXF without events, so it is reported and nothing is imported.
                if (e.Error != null)
                {
                    messageBox.Close();
                    new RYOMessageBox("ERROR\nCould not import DXF", Type.Generic).ShowDialog();
                }
                else if (dxf.GetError() == Constants.Errors.NoError)
                {


                    List<Data> DXFData = dxf.GetEventList();
                    if (insertingFromHeader)
                    {
                        // From the header, the insert point is two past currEvent; otherwise it is
                        // currEvent itself. end is one past the last imported event.
                        start = currEvent + 2;
                    }
                    else
                    {
                        start = currEvent;
                    }
                    int end = start + DXFData.Count;

                    if (context.DXFApplyOnImport)
                    {
                        for (int i = 0; i < DXFData.Count; i++)
                        {
                            if (DXFData[i].Type != Data.Shape.Rapid)
                            {
                                DXFData[i].LeadInType = context.DXFLeadType;
                                DXFData[i].LeadInDir = context.DXFLeadDir;
                                DXFData[i].LeadInLengthOrRadius = context.DXFLeadInLength;
                                DXFData[i].LeadOutLengthOrRadius = context.DXFLeadOutLength;

                                if (context.DXFAutoAssignKerf)
                                {
                                    DXFData[i].KerfOff = "Left";

                                    string currDXFCutDir;

                                    // With automatic kerf every cut is CCW except the last, which
                                    // is CW: three imported entries get CCW, CCW, CW. An entry
                                    // whose direction changes has its sub events reversed to
                                    // match.
                                    if (i == DXFData.Count - 1)
                                    {
                                        currDXFCutDir = "CW";
                                    }
                                    else
                                    {
                                        currDXFCutDir = "CCW";
                                    }

                                    //If the DXF data direction is different from the calculated direction
                                    if (currDXFCutDir != DXFData[i].CutDir)
                                    {
                                        DXFData[i].CutDir = currDXFCutDir;

                                        //Reverse the cut direction of the sub events of the current DXF Data that are inside a group
                                        DXFData[i] = HelperFunctions.ReverseDirectionOfSubEvents(DXFData[i]);
                                    }
                                }
                            }
                        }
                    }

                    StoreInDataSet(DXFData);
                    CheckAllMath(false, false);
                    if (insertingFromHeader)
                    {
                        // Selects the imported block: not from the header, currEvent 5 and four
                        // entries give start 5, end 9 and events 5 to 8. From the header, start is
                        // 7 and end 11, and events 6 to 9 are selected.
                        AddRangeToSelectedData(start - 1, end - 2);
                    }
                    else
                    {
                        AddRangeToSelectedData(start, end - 1);
                    }

                    currEvent = start;
                    // Grouping needs the selection made just above. skipCheck is true because
                    // CheckAllMath has already run on the stored data.
                    GroupFunction(true);
                    GroupAcceptFunction();
                    DisplayCommands();
                    Context.DataSet.Remove(Placeholder);

                    if (!insertingFromHeader)
                    {
                        // The decrement and increment leave the cursor on start without the header
                        // and one past it with the header.
                        currEvent--;
                    }
                    currEvent++;
                    SelectEvent(currEvent, true);
                    GroupMenu();
                    // Zooms the graph to fit the whole job, updating the window's scale and pan
                    // values.
                    grapher.ZoomAll(out scaleFactor, out panLeftRight, out panUpDown);
                    messageBox.Close();
                }
                else
                {
                    messageBox.Close();
                    RYOMessageBox message2 = new RYOMessageBox(dxf.GetError().ToFriendlyString(), Type.Generic);
                    message2.ShowDialog();
                }
            };

            messageBox.Show();

            // The existence check comes after Show, so the box is closed here when no file was
            // chosen or it is missing, and the working directory is put back.
            if (!File.Exists(dxf.GetDXFName()))
            {
                messageBox.Close();
                Directory.SetCurrentDirectory(CurrentDirectory);
                return;
            }

            worker.RunWorkerAsync();
        }


        /// <summary>
        /// Imports an SVG file the same way as DXF: parse on a worker, apply the DXF lead and kerf
        /// settings, store, select, group and open the group menu. No working-directory change is
        /// made and there is no zoom afterwards.
        /// </summary>
        private void SVGFunction()
        {
            int start;
            CheckLicenseType();
            if (!CheckLimitations())
            {
                return;
            }
            editor.SaveState(Context.DataSet.ToList());

            RYOMessageBox messageBox = new RYOMessageBox("Importing SVG...", Type.Confirm);
            BackgroundWorker worker = new BackgroundWorker();
            SVG svg = new SVG();
            // The file is chosen on the UI thread before the worker starts; IsDocValid below tells
            // whether a usable document came back.
            svg.SelectSVGFile();
            List<Data> svgData = new List<Data>();

            worker.DoWork += (o, e) =>
            {
                // Units are passed so parsed coordinates come out in the machine's units.
                svgData = svg.ParseFile(context.MachineUnits);
            };

            worker.RunWorkerCompleted += (o, e) =>
            {
                // As for the DXF import, a failure in the background work is reported and nothing
                // is imported.
                if (e.Error != null)
                {
                    messageBox.Close();
                    new RYOMessageBox("ERROR\nCould not import SVG", Type.Generic).ShowDialog();
                    return;
                }
                if (insertingFromHeader)
                {
                    start = currEvent + 2;
                }
                else
                {
                    start = currEvent;
                }
                int end = start + svgData.Count;

                if (context.DXFApplyOnImport)
                {
                    for (int i = 0; i < svgData.Count; i++)
                    {
                        if (svgData[i].Type != Data.Shape.Rapid)
                        {
                            svgData[i].LeadInType = context.DXFLeadType;
                            svgData[i].LeadInDir = context.DXFLeadDir;
                            svgData[i].LeadInLengthOrRadius = context.DXFLeadInLength;
                            svgData[i].LeadOutLengthOrRadius = context.DXFLeadOutLength;

                            if (context.DXFAutoAssignKerf)
                            {
                                svgData[i].KerfOff = "Left";

                                string currSVGCutDir;

                                if (i == svgData.Count - 1)
                                {
                                    currSVGCutDir = "CW";
                                }
                                else
                                {
                                    currSVGCutDir = "CCW";
                                }

                                //If the SVG data direction is different from the calculated direction
                                if (currSVGCutDir != svgData[i].CutDir)
                                {
                                    svgData[i].CutDir = currSVGCutDir;

                                    //Reverse the cut direction of the sub events of the current svg Data that are inside a group
                                    svgData[i] = HelperFunctions.ReverseDirectionOfSubEvents(svgData[i]);
                                }
                            }
                        }
                    }
                }

                StoreInDataSet(svgData);
                CheckAllMath(false, false);
                if (insertingFromHeader)
                {
                    AddRangeToSelectedData(start - 1, end - 2);
                }
                else
                {
                    AddRangeToSelectedData(start, end - 1);
                }

                currEvent = start;


                //creates the group
                GroupFunction(true);
                GroupAcceptFunction();
                DisplayCommands();
                Context.DataSet.Remove(Placeholder);

                if (!insertingFromHeader)
                {
                    currEvent--;
                }
                currEvent++;
                SelectEvent(currEvent, true);
                GroupMenu();


                messageBox.Close();
            };

            // Topmost keeps the progress box above the main window while the import runs.
            messageBox.Topmost = true;
            messageBox.Show();

            if (!svg.IsDocValid())
            {
                messageBox.Close();
                return;
            }

            worker.RunWorkerAsync();
        }



        /// <summary>
        /// Opens the repeat menu, either for a new repeat or, when modifyClicked is set, to edit
        /// the one at currEvent. A job must be open.
        /// </summary>
        public void RepeatMenu()
        {
            if (string.IsNullOrEmpty(context.FileName))
            {
                RYOMessageBox messageBox = new RYOMessageBox("Please Create or Load a File", Type.Generic);
                messageBox.ShowDialog();
                return;
            }
            CheckLicenseType();
            // Limitations are checked only for a new repeat; modifying an existing one skips them.
            if (!modifyClicked)
            {
                if (!CheckLimitations())
                {
                    return;
                }
            }

            currMenu = Menu.Repeat;
            RestoreScreen();

            if (modifyClicked)
            {
                // The subprogram's event range is adjusted before the menu view model reads the
                // list.
                AdjustSubProgramEventRange();
                repeatMenu = navigator.LoadRepeatMenu(Context.DataSet.ToList(), currEvent, modifyClicked);
            }
            else
            {
                repeatMenu = navigator.LoadRepeatMenu(Context.DataSet.ToList(), currEvent, false);
                InstructionNumberRecount();
                // A new repeat is shown by the Placeholder entry, labelled with the menu's name.
                Placeholder.Text = "Repeat";
            }
            // The focus message goes out once the menu's view has been built and loaded.
            Dispatcher.BeginInvoke(new Action(SetFocusOnFirstElement), System.Windows.Threading.DispatcherPriority.Input);
            if (!checking)
            {
                SetButtonsForRepeatMenu();
            }
            // Help opens along with the menu while help mode is on, but not while checking.
            if (helpMode)
            {
                if (!checking)
                {
                    Help.HelpFunction();
                }
            }
        }

        /// <summary>
        /// Same flow as RepeatMenu, for rotate.
        /// </summary>
        public void RotateMenu()
        {
            if (string.IsNullOrEmpty(context.FileName))
            {
                RYOMessageBox messageBox = new RYOMessageBox("Please Create or Load a File", Type.Generic);
                messageBox.ShowDialog();
                return;
            }

            CheckLicenseType();
            if (!modifyClicked)
            {
                if (!CheckLimitations())
                {
                    return;
                }
            }
            currMenu = Menu.Rotate;
            RestoreScreen();

            if (modifyClicked)
            {
                AdjustSubProgramEventRange();
                rotateMenu = navigator.LoadRotateMenu(Context.DataSet.ToList(), currEvent, modifyClicked);
            }
            else
            {
                rotateMenu = navigator.LoadRotateMenu(Context.DataSet.ToList(), currEvent, false);
                InstructionNumberRecount();
                Placeholder.Text = "Rotate";
            }
            // The focus message goes out once the menu's view has been built and loaded.
            Dispatcher.BeginInvoke(new Action(SetFocusOnFirstElement), System.Windows.Threading.DispatcherPriority.Input);
            if (!checking)
            {
                SetButtonsForRotateMenu();
            }
            if (helpMode)
            {
                if (!checking)
                {
                    Help.HelpFunction();
                }
            }
        }

        /// <summary>
        /// Same flow as RepeatMenu, for mirror.
        /// </summary>
        public void MirrorMenu()
        {
            if (string.IsNullOrEmpty(context.FileName))
            {
                RYOMessageBox messageBox = new RYOMessageBox("Please Create or Load a File", Type.Generic);
                messageBox.ShowDialog();
                return;
            }
            CheckLicenseType();
            if (!modifyClicked)
            {
                if (!CheckLimitations())
                {
                    return;
                }
            }
            currMenu = Menu.Mirror;
            RestoreScreen();

            if (modifyClicked)
            {
                AdjustSubProgramEventRange();
                mirrorMenu = navigator.LoadMirrorMenu(Context.DataSet.ToList(), currEvent, modifyClicked);
            }
            else
            {
                mirrorMenu = navigator.LoadMirrorMenu(Context.DataSet.ToList(), currEvent, false);
                InstructionNumberRecount();
                Placeholder.Text = "Mirror";
            }
            // The focus message goes out once the menu's view has been built and loaded.
            Dispatcher.BeginInvoke(new Action(SetFocusOnFirstElement), System.Windows.Threading.DispatcherPriority.Input);
            if (!checking)
            {
                SetButtonsForMirrorMenu();
            }
            if (helpMode)
            {
                if (!checking)
                {
                    Help.HelpFunction();
                }
            }
        }

        /// <summary>
        /// Like RepeatMenu, but modifying skips AdjustSubProgramEventRange.
        /// </summary>
        public void NestMenu()
        {
            if (string.IsNullOrEmpty(context.FileName))
            {
                RYOMessageBox messageBox = new RYOMessageBox("Please Create or Load a File", Type.Generic);
                messageBox.ShowDialog();
                return;
            }
            CheckLicenseType();
            if (!modifyClicked)
            {
                if (!CheckLimitations())
                {
                    return;
                }
            }


            currMenu = Menu.Nest;
            RestoreScreen();


            if (modifyClicked)
            {
                nestMenu = navigator.LoadNestingMenuViewModel(Context.DataSet.ToList(), currEvent, modifyClicked);
            }
            else
            {
                // A new nest is loaded at event 0, not at currEvent.
                nestMenu = navigator.LoadNestingMenuViewModel(Context.DataSet.ToList(), 0, false);
                InstructionNumberRecount();
                Placeholder.Text = "Nest";
            }
            // The focus message goes out once the menu's view has been built and loaded.
            Dispatcher.BeginInvoke(new Action(SetFocusOnFirstElement), System.Windows.Threading.DispatcherPriority.Input);
            // Unlike the other menus, the nest buttons are set even while checking.
            SetButtonsForNestMenu();
            if (helpMode)
            {
                if (!checking)
                {
                    Help.HelpFunction();
                }
            }
        }

        /// <summary>
        /// Opens the read-only menu for the entry at currEvent; no job, license or limitation
        /// checks are made.
        /// </summary>
        public void UnmodifiableMenu()
        {
            RestoreScreen();
            currMenu = Menu.Unmodifiable;
            unmodMenu = navigator.LoadUnmodifiableMenuViewModel(Context.DataSet.ToList(), currEvent);
            // The focus message goes out once the menu's view has been built and loaded.
            Dispatcher.BeginInvoke(new Action(SetFocusOnFirstElement), System.Windows.Threading.DispatcherPriority.Input);
            if (!checking)
            {
                SetButtonsForUnmodifiableMenu();
            }
        }

        /// <summary>
        /// Exports the job to DXF after the license and limitation checks. An empty job is refused.
        /// </summary>
        public void ExportDXFFunction()
        {
            CheckLicenseType();
            if (!CheckLimitations())
            {
                return;
            }

            if (Context.DataSet.Count == 0)
            {
                RYOMessageBox messageBox = new RYOMessageBox("Cannot Export Empty File", Type.Generic);
                messageBox.ShowDialog();
                return;
            }

            // The export name is the job's file name with its last four characters dropped; the
            // ExportDXF object is not kept after it is built.
            ExportDXF exportDXF = new ExportDXF(Context.DataSet.ToList(), context.FileName.Substring(0, context.FileName.Length - 4));
        }

        /// <summary>
        /// Opens teach mode as a topmost non-modal window, only when m_skin reports it is
        /// constructed; otherwise shows an error.
        /// </summary>
        public void TeachModeFunction()
        {
            if (m_skin.IsConstructed())
            {
                teachActive = true;

                teachWindow = new TeachMode(m_skin, new TeachModeViewModel(context));

                teachWindow.Topmost = true;
                teachWindow.Show();
                // The main window is activated again and the last focused element refocused, so
                // keyboard input stays here while the teach window shows.
                WindowUtilities.ActivateWindow(this);
                App.LastFocusedElement.Focus();
            }
            else
            {
                RYOMessageBox messageBox = new RYOMessageBox("Could Not Connect to CNC12", Type.Generic);
                messageBox.ShowDialog();
            }
        }

        /// <summary>
        /// teachActive makes a second call, or a call with no teach window open, do nothing.
        /// </summary>
        public void CloseTeachMode()
        {
            if (teachActive)
            {
                teachActive = false;
                teachWindow.Close();
                App.LastFocusedElement.Focus();
            }
        }

        /// <summary>
        /// Sends the focus message for the current menu; menus not listed send nothing.
        /// </summary>
        public void SetFocusOnFirstElement()
        {
            switch (currMenu)
            {
                case Menu.Rapid:
                    simpleMessenger.RaiseMessageValueChanged("RapidFocus");
                    break;
                case Menu.Line:
                    simpleMessenger.RaiseMessageValueChanged("LineFocus");
                    break;
                case Menu.Arc:
                    simpleMessenger.RaiseMessageValueChanged("ArcFocus");
                    break;
                case Menu.CircFrame:
                    simpleMessenger.RaiseMessageValueChanged("CircFocus");
                    break;
                case Menu.RecFrame:
                    simpleMessenger.RaiseMessageValueChanged("RectFocus");
                    break;
                case Menu.Group:
                    simpleMessenger.RaiseMessageValueChanged("GroupFocus");
                    break;
                case Menu.Repeat:
                    simpleMessenger.RaiseMessageValueChanged("RepeatFocus");
                    break;
                case Menu.Rotate:
                    simpleMessenger.RaiseMessageValueChanged("RotateFocus");
                    break;
                case Menu.Mirror:
                    simpleMessenger.RaiseMessageValueChanged("MirrorFocus");
                    break;
                case Menu.Nest:
                    simpleMessenger.RaiseMessageValueChanged("NestFocus");
                    break;
                case Menu.Unmodifiable:
                    simpleMessenger.RaiseMessageValueChanged("UnmodifiableFocus");
                    break;
            }
        }
        /// <summary>
        /// Same as SetFocusOnFirstElement, keyed on subMenu for the math-help screens.
        /// </summary>
        public void SetFocusOnFirstElementSubMenu()
        {
            switch (subMenu)
            {
                case Menu.MathHelp:
                    simpleMessenger.RaiseMessageValueChanged("MathHelpFocus");
                    break;
                case Menu.TriangleRight:
                    simpleMessenger.RaiseMessageValueChanged("TriangleRightFocus");
                    break;
                case Menu.TriangleOther:
                    simpleMessenger.RaiseMessageValueChanged("TriangleOtherFocus");
                    break;
                case Menu.TangentLineArc:
                    simpleMessenger.RaiseMessageValueChanged("TangentLineArcFocus");
                    break;
                case Menu.TangentArcArc:
                    simpleMessenger.RaiseMessageValueChanged("TangentArcArcFocus");
                    break;
                case Menu.TangentLineArcArc:
                    simpleMessenger.RaiseMessageValueChanged("TangentLineArcArcFocus");
                    break;
                case Menu.TangentArcArcArc:
                    simpleMessenger.RaiseMessageValueChanged("TangentArcArcArcFocus");
                    break;
                case Menu.IntersectionLineLine:
                    simpleMessenger.RaiseMessageValueChanged("IntersectionLineLineFocus");
                    break;
                case Menu.IntersectionLineArc:
                    simpleMessenger.RaiseMessageValueChanged("IntersectionLineArcFocus");
                    break;
                case Menu.IntersectionArcArc:
                    simpleMessenger.RaiseMessageValueChanged("IntersectionArcArcFocus");
                    break;
            }
        }
        #endregion

        #region Main Menu Button Functions

        /// <summary>
        /// Toggles absolute and incremental entry on the open menu. Only rapid, line, arc, the two
        /// frames and rotate have the toggle.
        /// </summary>
        private void AbsIncFunction()
        {
            switch (currMenu)
            {
                case Menu.Rapid:
                    rapidMenu.AbsInc();
                    break;
                case Menu.Line:
                    lineMenu.AbsInc();
                    break;
                case Menu.Arc:
                    arcMenu.AbsInc();
                    break;
                case Menu.CircFrame:
                    circMenu.AbsInc();
                    break;
                case Menu.RecFrame:
                    recMenu.AbsInc();
                    break;
                case Menu.Rotate:
                    rotateMenu.AbsInc();
                    break;
                // Other menus return before the focus restore.
                default:
                    return;
            }
            App.LastFocusedElement.Focus();
        }

        /// <summary>
        /// In math-help mode, gives the unfocused one of the left and right elements a 1-pixel
        /// highlight border and clears the border on the focused one.
        /// </summary>
        public void BoxCounterFocusedElement()
        {
            if (mathHelpMode)
            {
                // Focus on the left element highlights the right one; any other focus highlights
                // the left one.
                if (leftFocusedElement == App.LastFocusedElement)
                {
                    Control rightControl = rightFocusedElement as Control;
                    rightControl.BorderThickness = new Thickness(1);
                    rightControl.BorderBrush = context.Highlight;

                    Control leftControl = leftFocusedElement as Control;
                    leftControl.BorderThickness = new Thickness(0);
                    leftControl.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                }
                else
                {
                    Control leftControl = leftFocusedElement as Control;
                    leftControl.BorderThickness = new Thickness(1);
                    leftControl.BorderBrush = context.Highlight;

                    Control rightControl = rightFocusedElement as Control;
                    rightControl.BorderThickness = new Thickness(0);
                    rightControl.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                }
            }
        }
        #endregion
    }
}
