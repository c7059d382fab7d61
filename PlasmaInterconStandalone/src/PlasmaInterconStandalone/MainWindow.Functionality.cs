/*
 * Carries out the main window's job-level work: resetting settings to defaults, loading .icp jobs
 * and keeping the recent-file list, inserting events and renumbering them, undo and redo, the
 * move-origin window, and collapsing or expanding groups. The methods share window state: the
 * event list in DataSet, currEvent as an index into it, dataModified, currMenu and selectedData.
 * Loading runs from LoadFunction through LoadICP to AddRecent and StripFileNameLast20, and the
 * unsaved-work prompt is answered before the event list is cleared. Inserts and snapshot restores
 * end with InstructionNumberRecount, while collapse and expand find the current event again by its
 * number rather than its index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Microsoft.Win32;
using PlasmaInterconStandalone.MoveOriginWindow;
using PlasmaInterconStandalone.ViewModel;
using PlasmaInterconStandalone.SaveDialog;
using PlasmaInterconStandalone.MessageBox;
using PlasmaInterconStandalone.Commands;
using System.Windows.Controls;

namespace PlasmaInterconStandalone
{
    public partial class MainWindow : Window
    {
        // —————————————————————————————————————————————————————————————————
        private void RestoreDefaultSettings()
        {
            #region Theming 

            // Each chained assignment evaluates the new brush once and gives that same instance to
            // the context and to both setup menus, so the three hold one object until one of them
            // is reassigned.
            prefSetupMenu.GraphBack = setupMenu.GraphBack = context.GraphBack = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
            prefSetupMenu.GraphTHCOn = setupMenu.GraphTHCOn = context.GraphTHCOn = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fff200"));
            prefSetupMenu.GraphTHCOff = setupMenu.GraphTHCOff = context.GraphTHCOff = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00aeef"));
            prefSetupMenu.GraphCrossHair = setupMenu.GraphCrossHair = context.GraphCrossHair = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff0000"));
            prefSetupMenu.GraphRapid = setupMenu.GraphRapid = context.GraphRapid = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#d2232a"));
            prefSetupMenu.GraphScales = setupMenu.GraphScales = context.GraphScales = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff"));
            prefSetupMenu.GraphHighlight = setupMenu.GraphHighlight = context.GraphHighlight = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0099ff"));
            prefSetupMenu.GraphHover = setupMenu.GraphHover = context.GraphHover = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff"));
            prefSetupMenu.DivLines = setupMenu.DivLines = context.DivLines = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#b1c0c9"));
            prefSetupMenu.Highlight = setupMenu.Highlight = context.Highlight = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f9f07b"));
            prefSetupMenu.centroidYellowColor = setupMenu.centroidYellowColor = context.centroidYellowColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fff200"));
            prefSetupMenu.centroidBlueColor = setupMenu.centroidBlueColor = context.centroidBlueColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#071f31"));
            prefSetupMenu.centroidWhiteColor = setupMenu.centroidWhiteColor = context.centroidWhiteColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff"));
            prefSetupMenu.FunctionBlueColor = setupMenu.FunctionBlueColor = context.FunctionBlueColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#071f31"));
            prefSetupMenu.FunctionBorderColor = setupMenu.FunctionBorderColor = context.FunctionBorderColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f9f07b"));
            // The setup menu also keeps colours as hex text without the leading '#'. Each string
            // matches the brush of the same role above. The Back, Headline and Body colours are
            // set only here, as text.
            setupMenu.BackColor = "071f31";
            setupMenu.HeadlineColor = "fff200";
            setupMenu.BodyColor = "ffffff";
            setupMenu.GraphBackColor = "000000";
            setupMenu.GraphTHCOnColor = "fff200";
            setupMenu.GraphTHCOffColor = "00aeef";
            setupMenu.GraphCrossHairColor = "ff0000";
            setupMenu.GraphRapidColor = "d2232a";
            setupMenu.GraphHighlightColor = "0099ff";
            setupMenu.GraphHoverColor = "ffffff";
            setupMenu.FuncBackColor = "071f31";
            setupMenu.FuncBordColor = "f9f07b";
            setupMenu.GraphScalesColor = "ffffff";
            setupMenu.DivLinesColor = "b1c0c9";
            setupMenu.HighlightColor = "f9f07b";

            #endregion
            // Job preferences are written to the preferences menu and the context together.
            // DecimalAccuracy below also goes to the DXF/SVG menu.
            prefSetupMenu.DroUnits = context.DroUnits = "Inches";
            prefSetupMenu.MachineUnits = context.MachineUnits = "Inches";
            prefSetupMenu.CommentGen = context.CommentGen = "Enabled";
            prefSetupMenu.DetailedPrintout = context.DetailedPrintout = "Disabled";
            dxfSvgSetupMenu.DecimalAccuracy = prefSetupMenu.DecimalAccuracy = context.DecimalAccuracy = 4;
            prefSetupMenu.KerfWidth = context.KerfWidth = 0.06;
            prefSetupMenu.LeadInOutFromCenterDia = context.LeadInOutFromCenterDia = 0.25;
            prefSetupMenu.DXFGapTolerance = context.DXFGapTolerance = 0.01;
            prefSetupMenu.DXFGapToleranceLowerBound = context.DXFGapToleranceLowerBound = 0.001;
            prefSetupMenu.SVGBezierCurveTolerance = context.SVGBezierCurveTolerance = 0.01;
            prefSetupMenu.NestRotation = context.NestRotation = 90;
            prefSetupMenu.NestIterations = context.NestIterations = 2;
            prefSetupMenu.ModalLinear = context.ModalLinear = "No";
            prefSetupMenu.ModalArc = context.ModalArc = "No";
            prefSetupMenu.CutterCompLookAhead = context.CutterCompLookAhead = 99;
            prefSetupMenu.RotaryAxis = context.RotaryAxis = "No";
            prefSetupMenu.RotaryAxisLetter = context.RotaryAxisLetter = "A";
            prefSetupMenu.CutterCompGapTolerance = context.CutterCompGapTolerance = 0.0001;
            prefSetupMenu.InvertYAxis = context.InvertYAxis = "No";
            prefSetupMenu.InvertXAxis = context.InvertXAxis = "No";
            // DecPlaceAcc is set only on the preferences menu. Its four zeros match the
            // DecimalAccuracy of 4 above, so changing one default without the other leaves them
            // out of step.
            prefSetupMenu.DecPlaceAcc = ".0000";
            // Lead-in/out and import defaults go to the DXF/SVG setup menu and the context, not to
            // the preferences menu.
            dxfSvgSetupMenu.DXFLeadType = context.DXFLeadType = Constants.LeadType.None;
            dxfSvgSetupMenu.DXFLeadDir = context.DXFLeadDir = Constants.Direction.Inside;
            dxfSvgSetupMenu.DXFLeadInLength = context.DXFLeadInLength = 0;
            dxfSvgSetupMenu.DXFLeadOutLength = context.DXFLeadOutLength = 0;
            dxfSvgSetupMenu.DXFAutoAssignKerf = context.DXFAutoAssignKerf = false;
            dxfSvgSetupMenu.DXFApplyOnImport = context.DXFApplyOnImport = false;

            // Update the data set settings.
            UpdateDataSetSettings();

            // Keep track of focus.
            if (App.LastFocusedElement != null)
            {
                App.LastFocusedElement.Focus();
            }
        }
        // —————————————————————————————————————————————————————————————————
        private void LoadFunction()
        {
            // Check if we need to save the current work before loading.
            if (dataModified == true)
            {
                // The dialog receives the context by reference. Its Selection is compared with
                // "Save" and "Cancel", and any other answer falls through to loading without
                // saving.
                SaveDialogWindow saveDialog = new SaveDialogWindow(ref context, SaveDialogWindow.DialogType.Load);
                saveDialog.ShowDialog();
                if (saveDialog.Selection.Equals("Save"))
                {
                    SaveAsFunction();
                    // A save that did not happen, such as a cancelled Save As, stops the load.
                    if (dataModified) return;
                }
                else if (saveDialog.Selection.Equals("Cancel"))
                {
                    return;
                }
                // The flag is cleared here, so the same prompt inside LoadICP does not appear a
                // second time for this load.
                dataModified = false;
            }

            // Set the default extension, fielter, and directory
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = ".icp";
            dlg.Filter = "Talrolor Plasma files (.icp)|*.icp";
            dlg.InitialDirectory = "C:\\Plasma Intercon\\intercon";


            // Display OpenFileWindow
            Nullable<bool> result = dlg.ShowDialog();
            // A false dialog result returns from inside the try. EscapeButtonFunction at the end
            // therefore runs only after a load attempt, whether it succeeded or failed.
            try
            {
                // Get the path of the desired file.
                if (result == false)
                {
                    return;
                }
                else
                {
                    // Load the ICP file. As for a recent file, only a job that was replaced makes
                    // the path the current file, so Save never writes the old job to it.
                    Data headBefore = Context.DataSet.FirstOrDefault();
                    // LoadICP reports its own file-open errors and returns without throwing. That
                    // leaves the first event unchanged, so such a failure adds nothing to the
                    // recent list.
                    LoadICP(dlg.FileName);
                    if (Context.DataSet.Count > 0 && Context.DataSet[0] != headBefore)
                    {
                        AddRecent(dlg.FileName);
                    }
                }
                              
            }
            catch
            {
                // Any exception from loading or from updating the recent list ends up here, and
                // the user is told the file did not load.
                navigator.CloseRightView();
                new RYOMessageBox("File Could Not Be Loaded", RYOMessageBox.MessageBoxType.Generic).ShowDialog();
            }
            EscapeButtonFunction(false);
        }
        // —————————————————————————————————————————————————————————————————
        public void AddRecent(string filePath)
        {
            // Every one of the 20 slots is checked, so Last20 must have at least 20 entries. If
            // the path appears more than once, index ends on the last match.
            bool found = false;
            int index = -1;
            for (int i = 0; i < 20; i++)
            {
                if (filePath.Equals(context.Last20[i]))
                {
                    found = true;
                    index = i;
                }
            }

            // If the path is already in the most recent list.
            if (found == true)
            {
                // Move to front: slots 0 to index-1 each shift down one, overwriting the old copy
                // at index. Example: [A, B, C, D] with C gives [C, A, B, D], and nothing falls off
                // the end.
                for (int i = index; i > 0; i--)
                {
                    context.Last20[i] = context.Last20[i - 1];
                }
                context.Last20[0] = filePath;
                startup.LastFile = filePath;
            }
            // If the path is totally new.
            else
            {
                // A new path pushes every entry down one slot, and whatever was in slot 19 is
                // dropped. Example: [A, B, ..., T] with N gives [N, A, ..., S].
                for (int i = 19; i > 0; i--)
                {
                    context.Last20[i] = context.Last20[i - 1];
                }
                context.Last20[0] = filePath;
                startup.LastFile = filePath;
            }

            // The display names are rebuilt from the reordered paths before the menu reads them.
            StripFileNameLast20();

            // So that new paths are displayed.
            foreach (MenuItem menuItem in recentMenuBar.Items)
            {
                // Writing into the array raises no change notification, so each recent-menu item's
                // header and command-parameter bindings are told to reread their sources. Each
                // item is expected to carry both bindings.
                BindingExpression headerBox = menuItem.GetBindingExpression(HeaderedItemsControl.HeaderProperty);
                BindingExpression commandParaBox = menuItem.GetBindingExpression(MenuItem.CommandParameterProperty);
                headerBox.UpdateTarget();
                commandParaBox.UpdateTarget();
            }
        }
        // —————————————————————————————————————————————————————————————————
        private void StripFileNameLast20()
        {
            for (int i = 0; i < context.Last20.Length; i++)
            {
                if (!string.IsNullOrEmpty(context.Last20[i]))
                {
                    // Only backslashes are split on. Example: "C:\Plasma Talrolor\talrolor\part.icp"
                    // gives "part.icp". Null or empty slots keep whatever name they already had.
                    string[] pathParts = context.Last20[i].Split('\\');
                    context.Last20Names[i] = pathParts[pathParts.Length - 1];
                }
            }
        }
        // —————————————————————————————————————————————————————————————————
        public void LoadICP(string filePath)
        {

            // Check if we need to save the current work before loading.
            if (dataModified == true)
            {
                // This is the same prompt as in LoadFunction, for callers that come here directly.
                // After LoadFunction the flag is already false and this block is skipped.
                SaveDialogWindow saveDialog = new SaveDialogWindow(ref context, SaveDialogWindow.DialogType.Load);
                saveDialog.ShowDialog();
                if (saveDialog.Selection.Equals("Save"))
                {
                    SaveAsFunction();
                    // A save that did not happen, such as a cancelled Save As, stops the load.
                    if (dataModified) return;
                }
                else if (saveDialog.Selection.Equals("Cancel"))
                {
                    return;
                }
                dataModified = false;
            }

            FileStream source;
            try
            {
                // The file is opened read-only. A successful open clears lastLoaded.
                source = File.Open(filePath, FileMode.Open, FileAccess.Read);
                lastLoaded = false;
            }
            catch (Exception e)
            {
                // With lastLoaded set, a failed open shows no message: the flag is cleared,
                // FileMenu is called and the load ends.
                if (lastLoaded == true)
                {
                    lastLoaded = false;
                    FileMenu();
                    return;
                }

                // Matching is on the exact runtime type name, so a derived exception never falls
                // into its base case. FileNotFoundException and DirectoryNotFoundException get
                // their own messages, while any other IOException subtype, or an
                // UnauthorizedAccessException, reaches the default.
                switch (e.GetType().ToString())
                {
                    case "System.ArgumentNullException":
                    case "System.IO.PathTooLongException":
                    case "System.IO.DirectoryNotFoundException":
                        new RYOMessageBox("File Path Is Invalid", RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                        break;
                    case "System.IO.IOException":
                        new RYOMessageBox("File Is In Use By Another Program", RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                        break;
                    case "System.IO.FileNotFoundException":
                        new RYOMessageBox("File Could Not Be Found", RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                        break;
                    default:
                        new RYOMessageBox("An Error Has Occured", RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                        break;
                }
                // Every failed open returns here without throwing, so callers see no exception for
                // it.
                return;
            }


            // The file is read before the data set is emptied. If the loader throws, the open job
            // stays as it was and the exception reaches the caller. As for a new job, the undo
            // history of the job before does not carry over.
            string fileNameNotUsed;
            List<Data> load = LoadSave.LoadICP(source, out fileNameNotUsed, out currEvent);
            Context.DataSet.Clear();
            editor.Clear();
            for (int i = 0; i < load.Count; i++)
            {
                Context.DataSet.Add(load[i]);
            }
            UnselectAllEvents();
            // FileStream.Name holds the path as opened. Its last backslash-separated segment
            // becomes the file name on both the first event and the context; for example, a path
            // ending in \jobs\part.icp gives part.icp.
            Context.DataSet[0].FileName = context.FileName = source.Name.Split('\\')[source.Name.Split('\\').Length - 1];
            // currEvent is filled in by the loader and is stepped back by one before the commands
            // are displayed.
            currEvent = currEvent - 1;
            DisplayCommands();
            // ZoomAll resets scaleFactor and both pan fields through its out parameters to match
            // the loaded job.
            grapher.ZoomAll(out scaleFactor, out panLeftRight, out panUpDown);
        }
        // —————————————————————————————————————————————————————————————————
        private void InstructionNumberRecount()
        {
            // Numbers run from 1 in display order. A group holding sub-events gives them the
            // numbers right after its own, as if expanded, and later events continue from there.
            // Example: Header, then a Group holding Line, Line and GroupEnd, then Rapid gives 1,
            // 2, 3, 4, 5, 6.
            int num = 1;
            for (int i = 0; i < Context.DataSet.Count; i++)
            {
                Context.DataSet[i].EventNumber = num;
                // Sub-events of a non-group event, and those of each group member, are renumbered
                // by the helper and do not advance num.
                if (Context.DataSet[i].SubEvents.Count > 0 && Context.DataSet[i].Type != Data.Shape.Group)
                {
                    HelperFunctions.UpdateSubEventEventNumber(Context.DataSet[i]);
                }
                num++;
                if (Context.DataSet[i].Type == Data.Shape.Group && Context.DataSet[i].SubEvents.Count > 0)
                {
                    for (int j = 0; j < Context.DataSet[i].SubEvents.Count; j++)
                    {
                        Context.DataSet[i].SubEvents[j].EventNumber = num;
                        if (Context.DataSet[i].SubEvents[j].SubEvents.Count > 0)
                        {
                            HelperFunctions.UpdateSubEventEventNumber(Context.DataSet[i].SubEvents[j]);
                        }
                        num++;
                    }
                }
            }
            // num ends one past the last number given, so in the example above totalNumOfEvents is
            // 7. An empty set gives 1.
            totalNumOfEvents = num;
        }
        // —————————————————————————————————————————————————————————————————
        private void UpdateDataSetSettings()
        {
            // Applies the current centroid colours and decimal accuracy to every top-level event.
            // Sub-events held inside a collapsed group are not visited here.
            for (int i = 0; i < Context.DataSet.Count; i++)
            {
                Context.DataSet[i].FontColor = context.centroidWhiteColor;
                Context.DataSet[i].BackgroundColor = context.centroidBlueColor;
                Context.DataSet[i].DecAcc = context.DecimalAccuracy;
            }
        }
        // —————————————————————————————————————————————————————————————————
        private bool IsFirstEventCheck()
        {
            // The last position event is looked up before the branch but is used only when not
            // inserting from the header.
            Data lastPositionEvent = HelperFunctions.GetLastPositionEvent(Context.DataSet.ToList<Data>(), currEvent);
            // When inserting from the header, only the event at currEvent decides. Otherwise the
            // helper's last position event for currEvent decides. In both cases true means that
            // event is the header.
            if (insertingFromHeader)
            {
                if (Context.DataSet[currEvent].Type == Data.Shape.Header)
                {
                    return true;
                }
            }
            else
            {
                if (lastPositionEvent.Type == Data.Shape.Header)
                {
                    return true;
                }
            }
            return false;
        }
        // —————————————————————————————————————————————————————————————————
        private void StoreInDataSet(Data eventInfo)
        {
            // Display settings are stamped on the event whether it replaces one or is inserted.
            eventInfo.DecAcc = context.DecimalAccuracy;
            eventInfo.FontColor = context.centroidWhiteColor;
            eventInfo.BackgroundColor = context.centroidBlueColor;
            // In modify mode the event at currEvent is replaced in place and keeps that slot's
            // event number. Nothing is renumbered and currEvent does not move.
            if (modifyClicked == true)
            {
                eventInfo.EventNumber = Context.DataSet[currEvent].EventNumber;
                Context.DataSet[currEvent] = eventInfo;
            }
            else
            {
                insertingNewItem = true;
                // At index 0, or when inserting from the header, the new event goes after
                // currEvent; otherwise it goes before it, at currEvent. The number set here is
                // provisional, because InstructionNumberRecount rewrites it.
                if (currEvent == 0 || insertingFromHeader)
                {
                    eventInfo.EventNumber = currEvent + 2;
                    context.DataSet.Insert(currEvent + 1, eventInfo);
                }
                else
                {
                    eventInfo.EventNumber = currEvent;
                    context.DataSet.Insert(currEvent, eventInfo);
                }

                InstructionNumberRecount();
                // In the second case the new event now sits at currEvent. With currEvent 3 and no
                // grouped sub-events ahead, it is inserted at index 3 and numbered 4, startAdded
                // and endAdded become 4, and currEvent moves to 4, back onto the event that was
                // current.
                startAdded = endAdded = Context.DataSet[currEvent].EventNumber;
                currEvent++;
            }
        }
        // —————————————————————————————————————————————————————————————————
        private void StoreInDataSet(List<Data> eventInfo)
        {
            // Unlike the single-event version, currEvent ends on the last event inserted.
            insertingNewItem = true;
            int toInsert = 0;
            // startAdded is read from the event at the insertion point before anything is
            // inserted.
            if (currEvent == 0 || insertingFromHeader)
            {
                startAdded = Context.DataSet[currEvent + 1].EventNumber;
            }
            else
            {
                startAdded = Context.DataSet[currEvent].EventNumber;
            }

            // Example, with currEvent 3 and not inserting from the header: two events go in at
            // indices 3 and 4, get provisional numbers startAdded and startAdded + 1, endAdded
            // ends as the latter, and currEvent becomes 4. From the header with currEvent 0, they
            // go in at 1 and 2 and currEvent becomes 2.
            for (int i = 0; i < eventInfo.Count; i++)
            {
                if (currEvent == 0 || insertingFromHeader)
                {
                    toInsert = i + currEvent + 1;
                }
                else
                {
                    toInsert = i + currEvent;
                }
                eventInfo[i].EventNumber = endAdded = startAdded + i;
                // Each UID is passed through UndoRedo.ValidateUID against the set as it stands,
                // including the events already inserted by this loop.
                eventInfo[i].UID = UndoRedo.ValidateUID(Context.DataSet.ToList<Data>(), eventInfo[i].UID);
                eventInfo[i].DecAcc = context.DecimalAccuracy;
                eventInfo[i].FontColor = context.centroidWhiteColor;
                eventInfo[i].BackgroundColor = context.centroidBlueColor;
                context.DataSet.Insert(toInsert, eventInfo[i]);
            }
            // With an empty list toInsert stays 0, so currEvent is set to 0 and endAdded keeps its
            // old value.
            currEvent = toInsert;
            // The renumbering replaces the provisional numbers given above.
            InstructionNumberRecount();
        }
        // —————————————————————————————————————————————————————————————————
        private void UndoFunction()
        {
            // A returned UID of -2 means the undo stack is empty. A Menu of Main marks a whole
            // data-set snapshot, and any other entry concerns a single event.
            StackInfo returnedItem = editor.Undo(Context.DataSet.ToList<Data>());
            if (returnedItem.UID == -2)
            {
                // No more undo operations are possible in stack.
                new RYOMessageBox("No more Undo actions available", RYOMessageBox.MessageBoxType.Generic).ShowDialog();
            }
            else if (returnedItem.Menu == Menu.Main)
            {
                // A Main entry carries a whole data set snapshot. The current set is pushed onto
                // the redo stack before it is replaced, and then the snapshot is renumbered. The
                // job then differs from the one last saved.
                dataModified = true;
                editor.AddToRedoStackAndUpdateValues(returnedItem, Context.DataSet.ToList<Data>());
                Context.DataSet.Clear();
                for (int i = 0; i < returnedItem.Data.Count; i++)
                {
                    Context.DataSet.Add(returnedItem.Data[i]);
                }
                // The saved events keep the selection colours of their time and the set may be
                // shorter now, so the selection starts again from the current event, kept in the
                // list.
                selectedData.Clear();
                UpdateDataSetSettings();
                // currEvent is clamped to the last index so it stays valid in a shorter set. An
                // empty snapshot would give -1.
                currEvent = Math.Min(currEvent, Context.DataSet.Count - 1);
                InstructionNumberRecount();
                DisplayCommands();
                // A menu still open was filled from the job before, whose events and indices are
                // gone, so the window goes back to the main menu.
                if (context.RightSelectedViewModel != null)
                {
                    modifyClicked = false;
                    currMenu = Menu.Main;
                    MainMenuShow();
                }
            }
            else
            {
                // The editor has put the saved events in place, shown unselected, so the indices
                // selected before no longer stand for them.
                selectedData.Clear();
                // A UID of -1 reselects no event, but the entry is still moved to the redo stack
                // below.
                if (returnedItem.UID != -1)
                {
                    // With a menu open for a different event, that edit is accepted first. Then
                    // the screen is restored and the entry's event is selected and opened for
                    // modifying.
                    if (context.RightSelectedViewModel != null && Context.DataSet[currEvent].UID != returnedItem.UID)
                    {
                        EventAcceptFunction();
                        RestoreScreen();
                        SelectEventFromUID(returnedItem.UID);
                        ModifyFunction();
                    }
                    else if (context.RightSelectedViewModel != null && Context.DataSet[currEvent].UID == returnedItem.UID)
                    {
                        // For the event already open, nothing is done in two cases: when the open
                        // menu is the entry's menu, or when the entry is a lead in/out change and
                        // GetCurrentMenu returns a menu.
                        if (currMenu == returnedItem.Menu || (returnedItem.Menu == Menu.LeadInOut && GetCurrentMenu() != null))
                        {

                            // The current menu is open and has been updated with the data.
                        }
                        else
                        {
                            // Menu must be switched and updated.
                            RestoreScreen();
                            SelectEventFromUID(returnedItem.UID);
                            ModifyFunction();
                        }
                    }
                    else
                    {
                        // With no menu open, the entry's event is selected and opened for
                        // modifying.
                        RestoreScreen();
                        SelectEventFromUID(returnedItem.UID);
                        ModifyFunction();
                    }
                }
                // In every non-snapshot case the entry moves to the redo stack, after the screen
                // work above.
                editor.AddToRedoStackAndUpdateValues(returnedItem);
            }
        }
        // —————————————————————————————————————————————————————————————————
        private void RedoFunction()
        {
            // Mirrors UndoFunction with the undo and redo stacks swapped, using the same -2 and
            // Main markers.
            StackInfo returnedItem = editor.Redo(Context.DataSet.ToList<Data>());
            if (returnedItem.UID == -2)
            {
                // No more redo operations are possible in stack.
                new RYOMessageBox("No more Redo actions available", RYOMessageBox.MessageBoxType.Generic).ShowDialog();
            }
            else if (returnedItem.Menu == Menu.Main)
            {
                // The current set is pushed onto the undo stack before the snapshot replaces it.
                // The job then differs from the one last saved.
                dataModified = true;
                editor.AddToUndoStackAndUpdateValues(returnedItem, Context.DataSet.ToList<Data>());
                Context.DataSet.Clear();
                for (int i = 0; i < returnedItem.Data.Count; i++)
                {
                    Context.DataSet.Add(returnedItem.Data[i]);
                }
                // As in UndoFunction, the selection starts again from the current event.
                selectedData.Clear();
                UpdateDataSetSettings();
                // Clamped as in UndoFunction, for the same reason.
                currEvent = Math.Min(currEvent, Context.DataSet.Count - 1);
                InstructionNumberRecount();
                DisplayCommands();
                if (context.RightSelectedViewModel != null)
                {
                    modifyClicked = false;
                    currMenu = Menu.Main;
                    MainMenuShow();
                }
            }
            else
            {
                // As in UndoFunction, the indices selected before no longer stand for the events.
                selectedData.Clear();
                // The same reselect rules as in UndoFunction decide whether the open menu is kept
                // or replaced.
                if (context.RightSelectedViewModel != null && Context.DataSet[currEvent].UID != returnedItem.UID)
                {
                    EventAcceptFunction();
                    RestoreScreen();
                    SelectEventFromUID(returnedItem.UID);
                    ModifyFunction();
                }
                else if (context.RightSelectedViewModel != null && Context.DataSet[currEvent].UID == returnedItem.UID)
                {
                    if (currMenu == returnedItem.Menu || (returnedItem.Menu == Menu.LeadInOut && GetCurrentMenu() != null))
                    {

                        // The current menu is open and has been updated with the data.
                    }
                    else
                    {
                        // Menu must be switched and updated.
                        RestoreScreen();
                        SelectEventFromUID(returnedItem.UID);
                        ModifyFunction();
                    }
                }
                else
                {
                    RestoreScreen();
                    SelectEventFromUID(returnedItem.UID);
                    ModifyFunction();
                }
                editor.AddToUndoStackAndUpdateValues(returnedItem);
            }
        }
        // —————————————————————————————————————————————————————————————————
        private void OpenMoveOrigin()
        {
            // Each call builds a new view model and window over the context. The flag tells
            // CloseMoveOrigin there is a window to close.
            moveOriginActive = true;
            moveOriginModel = new MoveOriginViewModel(context);
            moveOriginWindow = new MoveOrigin(moveOriginModel);
            // Topmost with Show rather than ShowDialog keeps the window in front while the main
            // window still takes input.
            moveOriginWindow.Topmost = true;
            moveOriginWindow.Show();

            // The right side returns to the main menu, and the main window is then activated so
            // focus comes back from the new window.
            currMenu = Menu.Main;
            MainMenuShow();

            // Resetting the focus.
            WindowUtilities.ActivateWindow(this);
            if (App.LastFocusedElement != null)
            {
                App.LastFocusedElement.Focus();
            }
        }
        // —————————————————————————————————————————————————————————————————
        /// <summary>
        /// Used to close the Move Origin window so that it isn't persistent.
        /// </summary>
        public void CloseMoveOrigin()
        {
            // Nothing happens unless a window was opened, so a second call after closing does
            // nothing.
            if (moveOriginActive == true)
            {
                moveOriginActive = false;
                moveOriginWindow.Close();

                // Mouse interactions with the grid resumed.
                if (App.LastFocusedElement != null)
                {
                    App.LastFocusedElement.Focus();
                }

                // Removal of the cross hairs. After a removal the next child has moved into
                // index i, so i is stepped back to look at it.
                for (int i = 0; i < GraphGrid.Children.Count; i++)
                {
                    // Each child is cast to CustomUIElement and its Tag is read, so every child of
                    // the grid is expected to be one with a Tag. Only CustomGeometry children
                    // tagged originCrossHair are removed.
                    if ((mainWindow.GraphGrid.Children[i] as CustomUIElement).Tag.ToString() == "originCrossHair")
                    {
                        if (mainWindow.GraphGrid.Children[i] is CustomGeometry)
                        {
                            mainWindow.GraphGrid.Children.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
        }
        // —————————————————————————————————————————————————————————————————
        /// <summary>
        /// Translates all of the coordinates in all events by the increments. Called in the
        /// move origin near zero function.
        /// </summary>
        /// <param name="incrementX"></param>
        /// <param name="incrementY"></param>
        public void TranslateEventsToOrigin(double incrementX, double incrementY)
        {
            // Clones are stored so that the undo state does not share Data instances with the set
            // being shifted. Every event moves, so the job is modified.
            dataModified = true;
            editor.SaveState(Context.DataSet.Select(objEntity => objEntity.Clone()).ToList<Data>());
            // The helper's list replaces the set slot by slot, so it must have as many entries as
            // the set.
            List<Data> shiftedEvents = HelperFunctions.TranslateEvents(Context.DataSet.ToList<Data>(), incrementX, incrementY);
            for (int i = 0; i < shiftedEvents.Count; i++)
            {
                Context.DataSet[i] = shiftedEvents[i];
            }
            // The graph is redrawn with the moved events, then zoomed out to all of them, and then
            // the highlight is reapplied.
            grapher.UpdateGraph(ref scaleFactor, ref panLeftRight, ref panUpDown, Context.DataSet.ToList<Data>());
            grapher.ZoomAll(out scaleFactor, out panLeftRight, out panUpDown);
            grapher.PersistHighlight();
        }
        // —————————————————————————————————————————————————————————————————
        internal RapidMenuViewModel GetRapidMenu()
        {
            // These getters hand out the window's menu view-model fields as stored. None of them
            // creates a menu.
            return rapidMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal LineMenuViewModel GetLineMenu()
        {
            return lineMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal ArcMenuViewModel GetArcMenu()
        {
            return arcMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal CircFrameViewModel GetCircMenu()
        {
            return circMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal RecFrameViewModel GetRecMenu()
        {
            return recMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal HeaderMenuViewModel GetHeaderMenu()
        {
            return headerMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal GroupMenuViewModel GetGroupMenu()
        {
            return groupMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal UnmodifiableMenuViewModel GetUnmodifiableMenu()
        {
            return unmodMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal MainViewModel GetCurrentMenu()
        {
            // Maps currMenu to its view model. Any value not listed, such as Main, None or
            // LeadInOut, gives null, which the undo and redo code treats as no editing menu open.
            switch (currMenu)
            {
                case Menu.Line:
                    return lineMenu;
                case Menu.Arc:
                    return arcMenu;
                case Menu.CircFrame:
                    return circMenu;
                case Menu.RecFrame:
                    return recMenu;
                case Menu.Rapid:
                    return rapidMenu;
                case Menu.Group:
                    return groupMenu;
                case Menu.Header:
                    return headerMenu;
                case Menu.Repeat:
                    return repeatMenu;
                case Menu.Rotate:
                    return rotateMenu;
                case Menu.Mirror:
                    return mirrorMenu;
                case Menu.Unmodifiable:
                    return unmodMenu;
                default: return null;
            }
        }
        // —————————————————————————————————————————————————————————————————
        internal RepeatMenuViewModel GetRepeatMenu()
        {
            return repeatMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal RotateMenuViewModel GetRotateMenu()
        {
            return rotateMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal MirrorMenuViewModel GetMirrorMenu()
        {
            return mirrorMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal NestingMenuViewModel GetNestMenu()
        {
            return nestMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal TriangleRightMenuViewModel GetMHTriangleRightMenu()
        {
            return triRightMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal TriangleOtherMenuViewModel GetMHTriangleOtherMenu()
        {
            return triOtherMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal TangentLineArcMenuViewModel GetMHTanLineArcMenu()
        {
            return tanLineArcMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal TangentArcArcMenuViewModel GetMHTanArcArcMenu()
        {
            return tanArcArcMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal TangentLineArcArcMenuViewModel GetMHTanLineArcArcMenu()
        {
            return tanLineArcArcMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal TangentArcArcArcMenuViewModel GetMHTanArcArcArcMenu()
        {
            return tanArcArcArcMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal IntersectionLineLineMenuViewModel GetMHIntLineLineMenu()
        {
            return intersectionLineLineMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal IntersectionLineArcMenuViewModel GetMHIntLineArcMenu()
        {
            return intersectionLineArcMenu;
        }
        // —————————————————————————————————————————————————————————————————
        internal IntersectionArcArcMenuViewModel GetMHIntArcArcMenu()
        {
            return intersectionArcArcMenu;
        }
        // —————————————————————————————————————————————————————————————————
        private void OpenBrowserLink(string URL)
        {
            try
            {
                // Any failure to start the browser is reported and is not rethrown. The shell
                // opens the link: .NET starts a program directly unless told to use the shell.
                Process.Start(new ProcessStartInfo(URL) { UseShellExecute = true });
            }
            catch
            {
                new RYOMessageBox("Could not open browser", RYOMessageBox.MessageBoxType.Generic).ShowDialog();
            }
        }
        // —————————————————————————————————————————————————————————————————
        private void CollapseGroup(int indexOfGroup)
        {
            // Collapsing is refused while a menu other than Main or None is open, unless checking
            // is set.
            if (currMenu != Menu.Main && currMenu != Menu.None && checking == false)
            {
                new RYOMessageBox("Cannot collapse groups while modifying an event", RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                return;
            }

            // Store the group inside the sub events.
            List<Data> subEvent = new List<Data>();
            // The current event is remembered by number, because removing rows shifts indices.
            int currentEventNumber = Context.DataSet[currEvent].EventNumber;
            int lastIndex = indexOfGroup + 1;
            // Clones of the events after the header, up to and including the first GroupEnd,
            // become the sub-events.
            for (; lastIndex < Context.DataSet.Count; lastIndex++)
            {
                subEvent.Add(Context.DataSet[lastIndex].Clone());
                if (Context.DataSet[lastIndex].Type == Data.Shape.GroupEnd)
                {
                    break;
                }
            }
            // Remove all things from DataSet after the group up to the GroupEnd.
            for (int i = lastIndex; i > indexOfGroup; i--)
            {
                // Removal runs from the GroupEnd back toward the header, so no removal shifts an
                // index still to be removed. Example: with the header at 2 and GroupEnd at 5,
                // indices 5, 4 and then 3 are removed.
                Context.DataSet.RemoveAt(i);
            }

            Context.DataSet[indexOfGroup].SubEvents = subEvent;
            Context.DataSet[indexOfGroup].Collapsed = true;
            // Numbers are not recounted, so a later event is found by its old number. In the
            // example, an event numbered 8 at index 7 is now at index 4. A current event inside
            // the group is gone, giving -1, and the group header becomes current.
            currEvent = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList<Data>(), currentEventNumber);
            if (currEvent == -1)
            {
                currEvent = indexOfGroup;
            }
            UnselectAllEvents();
            SelectEvent(currEvent, true);
        }
        // —————————————————————————————————————————————————————————————————
        private void ExpandGroup(int indexOfGroup)
        {
            // Only an open group menu blocks expanding; other edit menus do not.
            if (currMenu == Menu.Group)
            {
                new RYOMessageBox("Cannot expand groups while modifying a group", RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                return;
            }

            int currentEventNumber = Context.DataSet[currEvent].EventNumber;
            int insertAt = indexOfGroup + 1;
            // The stored sub-events themselves, not copies, go back in order right after the
            // header. The group's list is then emptied, which leaves the inserted events in the
            // set.
            for (int i = 0; i < Context.DataSet[indexOfGroup].SubEvents.Count; i++)
            {
                Context.DataSet.Insert(insertAt, Context.DataSet[indexOfGroup].SubEvents[i]);
                
                insertAt++;
            }

            Context.DataSet[indexOfGroup].SubEvents.Clear();
            Context.DataSet[indexOfGroup].Collapsed = false;
            // The current event was top-level before expanding and is still in the set, so it is
            // found again by its number, at a higher index if it came after the group.
            currEvent = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList<Data>(), currentEventNumber);
            UnselectAllEvents();
            SelectEvent(currEvent, true);
        }
    }
}
