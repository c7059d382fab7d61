/*
 * Handles the editor's accept actions for the rotate, mirror, unmodifiable, nest and footer menus,
 * redraws the graph, tracks which rows are selected, and writes job and settings files. Most
 * accepts validate their menu, build a Data event through AddData or Nest, place it in
 * Context.DataSet, renumber and usually close the right menu with EscapeButtonFunction(false).
 * Selection is kept twice: as row colours on each Data item and as row indices in selectedData,
 * which SelectEvent fills only with inner rows. Saving builds the job in memory with
 * LoadSave.BuildICP before writing it, and SaveStartup writes the context settings as XML to the
 * working directory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using PlasmaInterconStandalone.Commands;
using PlasmaInterconStandalone.MessageBox;
using PlasmaInterconStandalone.ViewModel;
using Type = PlasmaInterconStandalone.MessageBox.RYOMessageBox.MessageBoxType;

namespace PlasmaInterconStandalone;

/// <summary>
///     Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
    #region Right Menu Functions
    /// <summary>
    /// Validates the rotate menu, then builds a rotate event from a snapshot of the data set and
    /// stores it at currEvent. When cuttingItems is set, a start or end event of 0 is accepted.
    /// </summary>
    private void RotateAcceptFunction()
	{
        // Do not let the end or start event to be 0
        if (rotateMenu.StartEvent == 0 && !cuttingItems)
        {
            // The failure is recorded and the method returns before dataModified or the data set
            // is touched.
            checkFailed = true;
            new RYOMessageBox("Start Event cannot be 0", Type.Notification).ShowDialog();
            return;
        }
        if (rotateMenu.EndEvent == 0 && !cuttingItems)
        {
            checkFailed = true;
            new RYOMessageBox("End Event cannot be 0", Type.Notification).ShowDialog();
            return;
        }
        // Data has been changed; ensure that the save button is available to save the new prog
        dataModified = true;

        // Create Rotate Data
        Data data = AddData.AddRotateData(Context.DataSet.ToList(), currEvent);
        // The new UID is passed to the editor before the event is stored, the same order the
        // mirror and unmodifiable accepts use.
        editor.UpdateUID(data.UID);

        // Update the data base with this new instance
        StoreInDataSet(data);
        // StoreInDataSet leaves the new event at currEvent, so these helpers renumber its
        // sub-events and set their parent type to match it.
        HelperFunctions.UpdateSubEventEventNumber(Context.DataSet[currEvent]);
        HelperFunctions.UpdateSubEventParentType(Context.DataSet[currEvent]);

        // Close the right menu to show that it has been created
        EscapeButtonFunction(false);
    }
    /// <summary>
    /// Same steps as the rotate accept, with the mirror menu's start and end events and
    /// AddMirrorData building the event.
    /// </summary>
    private void MirrorAcceptFunction()
    {
        // Do not let the end or start event to be 0
        if (mirrorMenu.StartEvent == 0 && !cuttingItems)
        {
            checkFailed = true;
            new RYOMessageBox("Start Event cannot be 0", Type.Notification).ShowDialog();
            return;
        }
        if (mirrorMenu.EndEvent == 0 && !cuttingItems)
        {
            checkFailed = true;
            new RYOMessageBox("End Event cannot be 0", Type.Notification).ShowDialog();
            return;
        }
        // Data has been changed; ensure that the save button is available to save the new prog
        dataModified = true;

        // Create Mirror Data
        Data data = AddData.AddMirrorData(Context.DataSet.ToList(), currEvent);
        editor.UpdateUID(data.UID);

        // Update the data base with this new instance
        StoreInDataSet(data);
        HelperFunctions.UpdateSubEventEventNumber(Context.DataSet[currEvent]);
        HelperFunctions.UpdateSubEventParentType(Context.DataSet[currEvent]);

        // Close the right menu to show that it has been created
        EscapeButtonFunction(false);
    }
    /// <summary>
    /// Replaces the event at currEvent in place with an unmodifiable event, then joins the
    /// preceding rapid to it. No start or end validation is done and dataModified is not set here.
    /// </summary>
    private void UnmodifiableAcceptFunction()
	{
        // Taken before the replacement so the lookup sees the data set as it was; the rapid found
        // here is the one edited below.
        Data prevPosData = HelperFunctions.GetLastPositionEvent(Context.DataSet.ToList(), currEvent);
        // As in the other accepts, the editor is told before the event is replaced.
        editor.UpdateUID(Context.DataSet[currEvent].UID);
        
        Context.DataSet[currEvent] = AddData.AddUnmodifiableData(Context.DataSet.ToList(), currEvent);

        // Let the preceding rapid end where the new event starts
        if (prevPosData.Type == Data.Shape.Rapid && Context.DataSet[currEvent].LeadInType != Constants.LeadType.None && Context.DataSet[currEvent].LeadInLengthOrRadius > 0)
        {
            // With an active lead-in, only the shadow end moves, to the first sub-event's lead-in
            // start; this needs the new event to have at least one sub-event.
            prevPosData.ShadowEndX = Context.DataSet[currEvent].SubEvents[0].LeadInStart.X;
            prevPosData.ShadowEndY = Context.DataSet[currEvent].SubEvents[0].LeadInStart.Y;
        }
        else if (prevPosData.Type == Data.Shape.Rapid)
        {
            // Without a usable lead-in (type None, or a length of 0 or less), both the visible and
            // the shadow ends move to the new event's shadow start.
            prevPosData.EndX = Context.DataSet[currEvent].ShadowStartX;
            prevPosData.EndY = Context.DataSet[currEvent].ShadowStartY;
            prevPosData.ShadowEndX = Context.DataSet[currEvent].ShadowStartX;
            prevPosData.ShadowEndY = Context.DataSet[currEvent].ShadowStartY;
        }

        // Instruction numbers are recounted because the replacing event may cover a different
        // number of instructions.
        InstructionNumberRecount();
        
        // Close the right menu to show that it has been created
        EscapeButtonFunction(false);
    }
    /// <summary>
    /// Validates the nest menu, runs the nesting on a BackgroundWorker while a "Nesting..." box is
    /// shown, and stores the result in the completion handler.
    /// </summary>
    private void NestAcceptFunction()
    {
        // These three values are captured now because the completion handler runs later, when
        // modifyClicked, currEvent and checking may have changed.
        bool syncModify = modifyClicked;
        int syncEventNum = Context.DataSet[currEvent].EventNumber;
        bool syncChecking = checking;
        // A copy of the menu's items, so entries can be removed below without changing the menu.
        List<NestingItem> nestingItems = nestMenu.NestingItems.ToList<NestingItem>();
        // Entries whose start event is 0, is no event or no longer points at a Group are
        // dropped, and i is stepped back after each removal so the next entry is not skipped.
        for (int i = 0; i < nestingItems.Count; i++)
            if (nestingItems[i].GroupStartEvent == 0 || HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList<Data>(), nestingItems[i].GroupStartEvent) == -1 || Context.DataSet[HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList<Data>(), nestingItems[i].GroupStartEvent)].Type != Data.Shape.Group)
            {
                nestingItems.RemoveAt(i);
                i--;
            }
        // A 0 length or width stops the accept, and focus is sent back to the nest menu through
        // the messenger.
        if (nestMenu.SheetLength == 0 || nestMenu.SheetWidth == 0)
        {
            checkFailed = true;
            new RYOMessageBox("Sheet cannot have dimension of 0", Type.Notification).ShowDialog();
            simpleMessenger.RaiseMessageValueChanged("NestFocus");
            return;
        }
        if (nestingItems.Count == 0)
        {
            checkFailed = true;
            new RYOMessageBox("No valid part available to nest", Type.Notification).ShowDialog();
            simpleMessenger.RaiseMessageValueChanged("NestFocus");
            return;
        }
        checkFailed = false;
        // Shown with Show rather than ShowDialog further down, so the worker can start; the
        // completion handler closes it.
        RYOMessageBox message = new RYOMessageBox("Nesting...", Type.Confirm);
        BackgroundWorker worker = new BackgroundWorker() { WorkerSupportsCancellation = true };
        Data currData = new Data();
        // The spacing comes from the menu, while the rotation and iteration counts come from the
        // context settings.
        Nest nest = new Nest(nestMenu.NestSpacing, context.NestRotation, context.NestIterations);
        worker.DoWork += (object o, DoWorkEventArgs e) =>
        {
            // Create a nest of parts
            
            List<List<Data>> events = new List<List<Data>>();
            // For each kept item, events[i] collects the group's member events, nestedParts[i] its
            // copy count and endEvent[i] the event number that closes the group.
            List<int> endEvent = new List<int>();
            List<int> nestedParts = new List<int>();
            for (int i = 0; i < nestingItems.Count; i++)
            {
                events.Add(new List<Data>());
                nestedParts.Add(nestingItems[i].NumCopies);
                int index = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList<Data>(), nestingItems[i].GroupStartEvent);
                // A collapsed group holds its members in SubEvents, so those are taken directly
                // and the last one gives the end event number.
                if (Context.DataSet[index].Collapsed)
                {
                    events[i].AddRange(Context.DataSet[index].SubEvents);
                    endEvent.Add(Context.DataSet[index].SubEvents[Context.DataSet[index].SubEvents.Count - 1].EventNumber);
                }
                else
                {
                    // An expanded group's members are the rows after it up to its GroupEnd row,
                    // whose event number becomes the end event; the rows in between are cloned.
                    for (int eventIndex = index + 1; eventIndex < Context.DataSet.Count; eventIndex++)
                    {
                        if (Context.DataSet[eventIndex].Type == Data.Shape.GroupEnd)
                        {
                            endEvent.Add(Context.DataSet[eventIndex].EventNumber);
                            break;
                        }
                        events[i].Add(Context.DataSet[eventIndex].Clone());
                    }
                }

                // Build the nest data event
                currData.GroupEventStartList.Add(nestingItems[i].GroupStartEvent);
                currData.NumCopiesList.Add(nestingItems[i].NumCopies);
                
            }
            // If any group has no members, the work stops here without nesting or skipping
            // anything.
            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].Count == 0)
                    return;
            }


            // Example: two items with 3 and 5 copies give nestedParts [3, 5] and two event lists,
            // passed to StartNest with the menu's sheet length and width.
            nest.StartNest(events, nestedParts, nestMenu.SheetLength, nestMenu.SheetWidth);

            // Generate the subevents, and set the skipEvent = true for all the original group ends
            currData.SubEvents = nest.GetEvents(); 
            // The original groups are marked as skipped only when nesting produced events and
            // reported no error, so a failed nest leaves them unmarked.
            if (currData.SubEvents.Count != 0 && nest.Error == 0)
            {
                for (int i = 0; i < nestingItems.Count; i++)
                {
                    // The temporary Data only carries the range from the group start to its end
                    // event number.
                    HelperFunctions.SetSkipEventTrueForRange(new Data()
                    {
                        StartEvent = nestingItems[i].GroupStartEvent,
                        EndEvent = endEvent[i]
                    }, Context.DataSet.ToList());
                }
            }
            editor.UpdateUID(currData.UID);
        };


        // Runs after the work ends; the message box is closed first in every outcome.
        worker.RunWorkerCompleted += (object o, RunWorkerCompletedEventArgs e) =>
        {
            message.Close();
            // A failure in the background work is reported, and the nest it may have half built
            // is not stored.
            if (e.Error != null)
            {
                simpleMessenger.RaiseMessageValueChanged("NestFocus");
                new RYOMessageBox("ERROR\nCould not nest", Type.Notification).ShowDialog();
            }
            else if (nest.Error == 0)
            {
                // Raw data structure
                currData.Type = Data.Shape.Nest;
                currData.PostComment = "--- Nest ---";
                currData.GroupNumber = nestMenu.GroupNumber;
                // The nest event's fields are filled only after a successful nest, and the menu's
                // UID is first passed through ValidateUID against the current data set.
                currData.UID = UndoRedo.ValidateUID(Context.DataSet.ToList(), nestMenu.UID);
                currData.SheetLength = nestMenu.SheetLength;
                currData.SheetWidth = nestMenu.SheetWidth;
                currData.NestSpacing = nestMenu.NestSpacing;
                // Sets the nest's sub-program start and end from the fields filled above, so it
                // must come after them.
                AddData.SetSubProgramStartAndEnd(currData);

                // Update the data frame to include the nest
                if (!syncModify)
                {
                    // The selection may have moved while nesting, so the nest goes where the
                    // event current at the accept stands.
                    currEvent = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList<Data>(), syncEventNum);
                    StoreInDataSet(currData); // Stores it at currEvent rather than appending
                }
                else
                    Context.DataSet[HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList<Data>(), syncEventNum)] = currData;
                HelperFunctions.UpdateSubEventEventNumber(currData);


                // While checking, skip flags are applied from the last event's skip list the same
                // way FooterAcceptFunction does, and the graph is redrawn without closing the
                // menu.
                if (syncChecking)
                {
                    for (int i = 0; i < Context.DataSet.Count; i++)
                    {
                        if (Context.DataSet[Context.DataSet.Count - 1].SkipEventList.Contains(Context.DataSet[i].UID))
                        {
                            Context.DataSet[i].SkipEvent = true;
                            if (Context.DataSet[i].SubEvents.Count > 0 && Context.DataSet[i].Type != Data.Shape.Group)
                                HelperFunctions.SetSkipEventTrueAllEvents(Context.DataSet[i].SubEvents);
                        }
                        if (Context.DataSet[i].Type == Data.Shape.Group && Context.DataSet[i].Collapsed)
                            for(int j = 0; j < Context.DataSet[i].SubEvents.Count; j++)
                                if (Context.DataSet[Context.DataSet.Count - 1].SkipEventList.Contains(Context.DataSet[i].SubEvents[j].UID))
                                {
                                    Context.DataSet[i].SubEvents[j].SkipEvent = true;
                                    if (Context.DataSet[i].SubEvents[j].SubEvents.Count > 0)
                                        HelperFunctions.SetSkipEventTrueAllEvents(Context.DataSet[i].SubEvents[j].SubEvents);
                                }
                    }
                
                    InstructionNumberRecount();
                    grapher.UpdateGraph(ref scaleFactor, ref panLeftRight, ref panUpDown, Context.DataSet.ToList());
                }
                else
                {
                    // Outside checking, instructions are recounted and the right menu is closed.
                    InstructionNumberRecount();
                    EscapeButtonFunction(false);
                }
            }
            else
            {
                // A nest error other than 0 is reported as lack of material, and focus returns to
                // the nest menu.
                simpleMessenger.RaiseMessageValueChanged("NestFocus");
                new RYOMessageBox("Insufficent material. Choose larger material or decrease number of parts", Type.Notification).ShowDialog();
            }
        };
        message.Show();
        worker.RunWorkerAsync();
    }
    /// <summary>
    /// Applies the skip list held by the last event in the data set to the rows and to members of
    /// collapsed groups, then closes the right menu.
    /// </summary>
    private void FooterAcceptFunction()
    {
        // Loop through the events and set skipEvent = true for those listed in the last event's skip list
        for (int i = 0; i < Context.DataSet.Count; i++)
        {
            if (Context.DataSet[Context.DataSet.Count - 1].SkipEventList.Contains(Context.DataSet[i].UID))
            {
                Context.DataSet[i].SkipEvent = true;
                // A non-group event with sub-events has all of them skipped too; a group row is
                // only flagged itself, since an expanded group's members are separate rows checked
                // on their own.
                if (Context.DataSet[i].SubEvents.Count > 0 && Context.DataSet[i].Type != Data.Shape.Group)
                    HelperFunctions.SetSkipEventTrueAllEvents(Context.DataSet[i].SubEvents);
            }
            // A collapsed group's members are not rows, so each one is looked up in the skip list
            // individually, and a matching member's own sub-events are skipped as well.
            if (Context.DataSet[i].Type == Data.Shape.Group && Context.DataSet[i].Collapsed)
                for (int j = 0; j < Context.DataSet[i].SubEvents.Count; j++)
                    if (Context.DataSet[Context.DataSet.Count - 1].SkipEventList.Contains(Context.DataSet[i].SubEvents[j].UID))
                    {
                        Context.DataSet[i].SubEvents[j].SkipEvent = true;
                        if (Context.DataSet[i].SubEvents[j].SubEvents.Count > 0)
                            HelperFunctions.SetSkipEventTrueAllEvents(Context.DataSet[i].SubEvents[j].SubEvents);
                    }
        }
        EscapeButtonFunction(false);
    }
    #endregion

    #region Rendering
    /// <summary>
    /// Redraws the graph and re-applies the highlight to currEvent; does nothing while checking.
    /// </summary>
    private void DisplayCommands()
    {
        if (checking)
            return;
        redrawGraph = false;
        DisplayGraph();

        SelectEvent(currEvent);
    }
    private void DisplayGraph()
    {
        // The old drawing is removed and a new Grapher is built from a snapshot of the data set on
        // each call.
        GraphGrid.Children.Clear();
        grapher = new Grapher(ref context, Context.DataSet.ToList());
        // Scale and pan are passed by reference, so the grapher works with the window's current
        // zoom and pan values.
        grapher.UpdateGraph(ref scaleFactor, ref panLeftRight, ref panUpDown);
    }

    #endregion
    #region Data Selection Management
    /// <summary>
    /// Colours the row at eventIndex as selected and, when updateInternally is set, records the
    /// index in selectedData. Returns 1 if the row could not be coloured, for example an index
    /// outside the data set, and 0 otherwise.
    /// </summary>
    private int SelectEvent(int eventIndex, bool updateInternally = true)
    {
        try
        {
            Context.DataSet[eventIndex].FontColor = context.centroidBlueColor;
            Context.DataSet[eventIndex].BackgroundColor = context.Highlight;
        }
        catch
        {
            return 1; // do nothing if this is executed becuz we shouldnt be able to escape from it and we are trying to select 
        }
        
        // Index 0 and the last index are coloured but not recorded; e.g. with 10 events, only
        // indices 1 to 8 enter selectedData here.
        if(updateInternally && eventIndex > 0 && eventIndex < Context.DataSet.Count - 1) // end prog cannot be selected
            AddToSelectedData(eventIndex);
        return 0;
    }
    /// <summary>
    /// Both ends are inclusive; an index that fails is passed over by SelectEvent and the loop
    /// continues.
    /// </summary>
    private void SelectEventRange(int fromEventIndex, int toEventIndex, bool updateInternally = true)
    {
        for (int eventIndex = fromEventIndex; eventIndex <= toEventIndex; eventIndex++)
        {
            SelectEvent(eventIndex, updateInternally);
        }
    }
    /// <summary>
    /// Restores the normal row colours; any exception while colouring is ignored, and the index is
    /// removed from selectedData under the same bounds as SelectEvent.
    /// </summary>
    private void UnselectEvent(int eventIndex, bool updateInternally = true)
    {
        try
        {
            Context.DataSet[eventIndex].FontColor = context.centroidWhiteColor;
            Context.DataSet[eventIndex].BackgroundColor = context.centroidBlueColor;
        }
        catch
        {

        }
        if (updateInternally && eventIndex > 0 && eventIndex < Context.DataSet.Count - 1)
            RemoveFromSelectedData(eventIndex);
    }
    /// <summary>
    /// Decides by selectedData membership, so the first and last rows, which SelectEvent never
    /// adds, are always selected by a toggle.
    /// </summary>
    private void ToggleEvent(int eventIndex, bool updateInternally = true)
    {
        if (!selectedData.Contains(eventIndex))
            SelectEvent(eventIndex, updateInternally);
        else
            UnselectEvent(eventIndex, updateInternally);
    }
    private void AddToSelectedData(int eventIndex)
    {
        selectedData.Add(eventIndex);
    }
    private void RemoveFromSelectedData(int eventIndex)
    {
        selectedData.Remove(eventIndex);
    }
    private void AddRangeToSelectedData(int startIndex, int endIndex)
    {
        for (int i = startIndex; i <= endIndex; i++)
            AddToSelectedData(i);
    }
    /// <summary>
    /// The first and last rows are cleared separately because selection through SelectEvent never
    /// puts them in selectedData.
    /// </summary>
    private void UnselectHeadAndEndProg()
    {
        UnselectEvent(0);
        UnselectEvent(Context.DataSet.Count - 1);
    }
    private void UnselectAllEvents()
    {
        UnselectHeadAndEndProg();
        foreach (int i in selectedData)
        {
            // false keeps UnselectEvent from removing items from selectedData while the foreach
            // enumerates it; the list is cleared after the loop.
            UnselectEvent(i, false);
        }
        selectedData.Clear();
    }
    /// <summary>
    /// Clears all selection, then selects the first row whose UID matches; if none matches, nothing
    /// is selected and currEvent keeps its value.
    /// </summary>
    private void SelectEventFromUID(int uid)
    {
        UnselectAllEvents();
        for (int i = 0; i < Context.DataSet.Count; i++)
        {
            if (Context.DataSet[i].UID == uid)
            {
                currEvent = i;
                SelectEvent(currEvent);
                break;
            }
        }
    }
    private void HighlightEventOnGraph()
    {
        List<int> events = new List<int>();
        // With one selected row, the highlight follows currEvent rather than the contents of
        // selectedData.
        if (selectedData.Count == 1)
        {
            if (Context.DataSet[currEvent].Type == Data.Shape.Group)
            {
                if (Context.DataSet[currEvent].Collapsed)
                {
                    for (int i = 0; i < Context.DataSet[currEvent].SubEvents.Count; i++)
                        events.Add(Context.DataSet[currEvent].SubEvents[i].EventNumber);
                }
                else
                {
                    // An expanded group highlights the rows after it up to its GroupEnd, not the
                    // group row itself.
                    for (int i = currEvent + 1; i < Context.DataSet.Count; i++)
                    {
                        if (Context.DataSet[i].Type == Data.Shape.GroupEnd)
                            break;
                        events.Add(Context.DataSet[i].EventNumber);
                    }
                }
                grapher.HighlightGraphElement(events);
                return;
            }
            else
                grapher.HighlightGraphElement(Context.DataSet[currEvent].EventNumber);
        }
        else
        {
            // With several rows selected, a collapsed group adds its members' event numbers and
            // its own; an expanded group adds only its own row, so its members show only if they
            // are selected too.
            foreach (int index in selectedData)
            {
                if (Context.DataSet[index].Type == Data.Shape.Group && Context.DataSet[index].Collapsed == true)
                {
                    for (int i = 0; i < Context.DataSet[index].SubEvents.Count; i++)
                        events.Add(Context.DataSet[index].SubEvents[i].EventNumber);
                }
                events.Add(Context.DataSet[index].EventNumber);
            }
            grapher.HighlightGraphElement(events);
        }
    }

    #endregion

    #region Events

    /// <summary>
    /// Opens the double-clicked row for modification: an open right menu is accepted first, then
    /// the row becomes the only selection and currEvent.
    /// </summary>
    public void Event_DoubleClick(object sender, MouseButtonEventArgs e)
    {
        ContentControl row = sender as ContentControl;
        // The row's Tag holds an event number, which is turned into an index in the data set.
        int eventSelected = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList(), (int)row.Tag);
        if(context.RightSelectedViewModel != null)
            EventAcceptFunction();

        UnselectAllEvents();
        SelectEvent(eventSelected);
        currEvent = eventSelected;
        navigator.CloseRightView();
        ModifyFunction();
        e.Handled = true;
    }
    
    /// <summary>
    /// Saves the job according to the control that called it or the content text passed in, then
    /// stores the startup settings. The licence checks run first, and an empty data set is refused.
    /// </summary>
    private void SaveAsFunction(object sender = null, string content = "")
    {
        CheckLicenseType();
        if (!CheckLimitations()) return;
        if (Context.DataSet.Count == 0)
        {
            new RYOMessageBox("Cannot Save Empty File", Type.Notification).ShowDialog();
            return;
        }
        // For a button, the label is the first TextBlock inside its StackPanel content.
        if (sender is Button)
            content = ((TextBlock)((StackPanel)(sender as Button).Content).Children[0]).Text.ToString();
        if (sender is MenuItem)
        {
            content = (sender as MenuItem).Header.ToString();
            // Trimming underscores turns a header with an access-key marker such as "_Save As"
            // into "Save As".
            content = content.Trim('_');
        }
        // newClicked forces the dialog, so a new job is given a path before it is first saved.
        if (content.Equals("Save As") || newClicked)
        {
            SaveFileDialog fileDialog = new SaveFileDialog
            {
                FileName = context.FileName,
                DefaultExt = ".icp",
                Filter = "Intercon Plasma files (.icp)|*.icp"
            };
            bool? result = fileDialog.ShowDialog();
            if (result != DialogResult.Equals("Cancel"))
            {
                newClicked = false;
                // The job and context keep only the file name after the last backslash, while
                // LastFile keeps the full path; e.g. a path ending in "\parts\bracket.icp" stores
                // "bracket.icp".
                Context.DataSet[0].FileName = context.FileName = fileDialog.FileName.Split('\\')[fileDialog.FileName.Split('\\').Length - 1];
                SaveICP(fileDialog.FileName);
                startup.LastFile = fileDialog.FileName;
            }
        }
        else if (content.Equals("Save a Copy"))
        {
            SaveFileDialog fileDialog = new SaveFileDialog
            {
                FileName = context.FileName,
                DefaultExt = ".icp",
                Filter = "Intercon Plasma files (.icp)|*.icp"
            };
            bool? result = fileDialog.ShowDialog();
            if (result != DialogResult.Equals("Cancel"))
            {
                // Only the copy is written, so the job keeps its unsaved changes.
                bool modified = dataModified;
                // SaveICP clears dataModified, so the earlier value is put back afterwards.
                SaveICP(fileDialog.FileName);
                dataModified = modified;
            }

        }
        else if (content.Equals("Save") && !newClicked || dataModified)
        {
            // Writes to the path last chosen or loaded, held in startup.LastFile.
            SaveICP(startup.LastFile);
        }
        // Settings are written after every call that passes the checks above, whatever branch ran.
        SaveStartup("\\PlasmaInterconStartupInfo.xml");
        if (currMenu != MainWindow.Menu.Main)
            EscapeButtonFunction(false);
    }

    /// <summary>
    /// Serialises the data set into memory first and only then opens the file, so a failure while
    /// building leaves an existing file as it was.
    /// </summary>
    private void SaveICP(string filePath)
    {
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        LoadSave.BuildICP(writer, Context.DataSet.ToList());

        // An existing file is truncated before writing so no bytes of a longer old file remain;
        // otherwise it is created.
        if (File.Exists(filePath))
        {
            using (FileStream fs = File.Open(filePath, FileMode.Truncate))
            {
                stream.WriteTo(fs);
            }
        }
        else
        {
            using (FileStream fs = File.Open(filePath, FileMode.Create))
            {
                stream.WriteTo(fs);
            }
        }
        // Cleared only after the bytes are written; an exception while writing leaves it set.
        dataModified = false;
    }
    /// <summary>
    /// Copies the context settings into startup, builds them as XML elements in a string and saves
    /// the document, indented, to the working directory plus pathAmendment.
    /// </summary>
    private void SaveStartup(string pathAmendment)
    {
        var doc = new System.Xml.XmlDocument();
        StringBuilder sb = new StringBuilder();

        startup.Comments = context.CommentGen;
        startup.DetailedPrintout = context.DetailedPrintout;
        startup.KerfWidth = context.KerfWidth.ToString();
        startup.ModalLinear = context.ModalLinear;
        startup.ModalArc = context.ModalArc;
        startup.RotaryAxis = context.RotaryAxis;
        startup.RotaryAxisLetter = context.RotaryAxisLetter;
        startup.DecimalAccuracy = context.DecimalAccuracy.ToString();
        startup.UnitsDRO = context.DroUnits;
        startup.UnitsMachine = context.MachineUnits;
        startup.LeadInOutFromCenterDia = context.LeadInOutFromCenterDia.ToString();
        startup.DXFGapTolerance = context.DXFGapTolerance.ToString();
        startup.DXFGapToleranceLowerBound = context.DXFGapToleranceLowerBound.ToString();
        startup.SVGBezierCurveTolerance = context.SVGBezierCurveTolerance.ToString();
        startup.NestRotation = context.NestRotation.ToString();
        startup.NestIterations = context.NestIterations.ToString();
        startup.CutterCompLookAhead = context.CutterCompLookAhead.ToString();
        startup.CutterCompGapTolerance = context.CutterCompGapTolerance.ToString();
        startup.InvertYAxis = context.InvertYAxis;
        startup.InvertXAxis = context.InvertXAxis;
        startup.BackgroundCol = context.centroidBlueColor.ToString();
        startup.HeadlineCol = context.centroidYellowColor.ToString();
        startup.BodyTextCol = context.centroidWhiteColor.ToString();
        startup.FunctionKeyBackground = context.FunctionBlueColor.ToString();
        startup.FunctionKeyOutline = context.FunctionBorderColor.ToString();
        startup.GraphBackgroundCol = context.GraphBack.ToString();
        startup.GraphScalesCol = context.GraphScales.ToString();
        startup.GraphTHCOnCol = context.GraphTHCOn.ToString();
        startup.GraphTHCOffCol = context.GraphTHCOff.ToString();
        startup.GraphCrossHairCol = context.GraphCrossHair.ToString();
        startup.GraphRapidCol = context.GraphRapid.ToString();
        startup.GraphHighlightCol = context.GraphHighlight.ToString();
        startup.GraphHoverCol = Context.GraphHover.ToString();
        startup.DivLinesCol = Context.DivLines.ToString();
        startup.HighlightCol = Context.Highlight.ToString();
        startup.DXFLeadType = Constants.ToFriendlyString(context.DXFLeadType);
        startup.DXFLeadDir = context.DXFLeadDir.ToString();
        startup.DXFLeadInLength = context.DXFLeadInLength.ToString();
        startup.DXFLeadOutLength = context.DXFLeadOutLength.ToString();
        // The two DXF flags are stored as "Yes" or "No" rather than as booleans.
        startup.DXFAutoAssignKerf = context.DXFAutoAssignKerf ? "Yes" : "No";
        startup.DXFApplyOnImport = context.DXFApplyOnImport ? "Yes" : "No";
        // The last file and recent-file entries are escaped because paths can contain characters
        // that are special in XML; the other values are appended as they are.
        sb.Append("<LastFile>" + System.Security.SecurityElement.Escape(startup.LastFile) + "</LastFile>");
        // One element per entry is written, named Last0, Last1 and so on up to the array's length
        // minus one.
        for (int i = 0; i < context.Last20.Length; i++)
        {
            sb.Append("<Last" + i.ToString() + ">" + System.Security.SecurityElement.Escape(context.Last20[i]) + "</Last" + i.ToString() + ">");
        }
        sb.Append("<Comments>" + startup.Comments + "</Comments>");
        sb.Append("<DetailedPrintout>" + startup.DetailedPrintout + "</DetailedPrintout>");
        sb.Append("<KerfWidth>" + startup.KerfWidth + "</KerfWidth>");
        sb.Append("<ModalLinear>" + startup.ModalLinear + "</ModalLinear>");
        sb.Append("<ModalArc>" + startup.ModalArc + "</ModalArc>");
        sb.Append("<RotaryAxis>" + startup.RotaryAxis + "</RotaryAxis>");
        sb.Append("<RotaryAxisLetter>" + startup.RotaryAxisLetter + "</RotaryAxisLetter>");
        sb.Append("<DecimalAccuracy>" + startup.DecimalAccuracy + "</DecimalAccuracy>");
        sb.Append("<DROUnits>" + startup.UnitsDRO + "</DROUnits>");
        sb.Append("<MachineUnits>" + startup.UnitsMachine + "</MachineUnits>");
        sb.Append("<LeadInOutCenterDia>" + startup.LeadInOutFromCenterDia + "</LeadInOutCenterDia>");
        sb.Append("<DXFGapTolerance>" + startup.DXFGapTolerance + "</DXFGapTolerance>");
        sb.Append("<DXFGapToleranceLowerBound>" + startup.DXFGapToleranceLowerBound + "</DXFGapToleranceLowerBound>");
        sb.Append("<SVGBezierCurveTolerance>" + startup.SVGBezierCurveTolerance + "</SVGBezierCurveTolerance>");
        sb.Append("<NestRotation>" + startup.NestRotation + "</NestRotation>");
        sb.Append("<NestIterations>" + startup.NestIterations + "</NestIterations>");
        sb.Append("<CutterCompLookAhead>" + startup.CutterCompLookAhead + "</CutterCompLookAhead>");
        sb.Append("<CutterCompGapTolerance>" + startup.CutterCompGapTolerance + "</CutterCompGapTolerance>");
        sb.Append("<InvertYAxis>" + startup.InvertYAxis + "</InvertYAxis>");
        sb.Append("<InvertXAxis>" + startup.InvertXAxis + "</InvertXAxis>");
        sb.Append("<BackgroundColor>" + startup.BackgroundCol + "</BackgroundColor>");
        sb.Append("<HeadlineColor>" + startup.HeadlineCol + "</HeadlineColor>");
        sb.Append("<BodyColor>" + startup.BodyTextCol + "</BodyColor>");
        sb.Append("<FunctionKeyBackgroundColor>" + startup.FunctionKeyBackground + "</FunctionKeyBackgroundColor>");
        sb.Append("<FunctionKeyOutlineColor>" + startup.FunctionKeyOutline + "</FunctionKeyOutlineColor>");
        sb.Append("<GraphBackgroundColor>" + startup.GraphBackgroundCol + "</GraphBackgroundColor>");
        sb.Append("<GraphScalesColor>" + startup.GraphScalesCol + "</GraphScalesColor>");
        sb.Append("<GraphTHCOnColor>" + startup.GraphTHCOnCol + "</GraphTHCOnColor>");
        sb.Append("<GraphTHCOffColor>" + startup.GraphTHCOffCol + "</GraphTHCOffColor>");
        sb.Append("<GraphCrossHairColor>" + startup.GraphCrossHairCol + "</GraphCrossHairColor>");
        sb.Append("<GraphRapidColor>" + startup.GraphRapidCol + "</GraphRapidColor>");
        sb.Append("<GraphHighlightColor>" + startup.GraphHighlightCol + "</GraphHighlightColor>");
        sb.Append("<GraphHoverColor>" + startup.GraphHoverCol + "</GraphHoverColor>");
        sb.Append("<DivisionLineColor>" + startup.DivLinesCol + "</DivisionLineColor>");
        sb.Append("<HighlightText>" + startup.HighlightCol + "</HighlightText>");
        sb.Append("<DXFLeadType>" + startup.DXFLeadType + "</DXFLeadType>");
        sb.Append("<DXFLeadDir>" + startup.DXFLeadDir + "</DXFLeadDir>");
        sb.Append("<DXFLeadInLength>" + startup.DXFLeadInLength + "</DXFLeadInLength>");
        sb.Append("<DXFLeadOutLength>" + startup.DXFLeadOutLength + "</DXFLeadOutLength>");
        sb.Append("<DXFAutoAssignKerf>" + startup.DXFAutoAssignKerf + "</DXFAutoAssignKerf>");
        sb.Append("<DXFApplyOnImport>" + startup.DXFApplyOnImport + "</DXFApplyOnImport>");

        // LoadXml parses the assembled string, so any value that is not well-formed text makes it
        // throw before anything is written.
        doc.LoadXml("<Table><Setup>" + sb + "</Setup></Table>");
        // The path is relative to the current working directory, and pathAmendment must begin
        // with a backslash.
        using (var writer = new System.Xml.XmlTextWriter(Environment.CurrentDirectory + pathAmendment, null))
        {
            writer.Formatting = System.Xml.Formatting.Indented;
            doc.Save(writer);
        }
    }
    /// <summary>
    /// Gathers the current settings, then writes them to preset file 1, or to preset file 2 for any
    /// other number.
    /// </summary>
    private void SavePreset(int preset)
    {
        GetSettings();
        if (preset == 1)
            SaveStartup("\\PlasmaInterconPreset1.xml");
        else
            SaveStartup("\\PlasmaInterconPreset2.xml");

        App.LastFocusedElement.Focus();
    }
    /// <summary>
    /// Reads preset file 1, or preset file 2 for any other number, from the working directory and
    /// applies it through InitSettings when parsing succeeds.
    /// </summary>
    private void LoadPreset(int preset)
    {
        string newPath;
        if (preset == 1)
            newPath = "PlasmaInterconPreset1.xml";
        else
            newPath = "PlasmaInterconPreset2.xml";
        // A preset file also holds the last file of the time it was saved, which ParseStartup
        // reads into startup.LastFile; the open job's path is kept, so Save still writes to it.
        string lastFile = startup.LastFile;
        // Existence is checked with the full path, while ParseStartup is given the bare file name.
        if (!File.Exists(Environment.CurrentDirectory + "\\" + newPath))
            new RYOMessageBox("Preset could not be found", Type.Notification).ShowDialog();
        else if (ParseStartup(newPath))
            InitSettings(); 
        else
            new RYOMessageBox("Preset could not be read", Type.Notification).ShowDialog();
        startup.LastFile = lastFile;
        App.LastFocusedElement.Focus();
    }
    #endregion
}
