/*
 * Holds the accept handlers that run when the user confirms one of the editing or setup menus in
 * the main window. Most of them check the menu's values and set checkFailed when a check fails.
 * They then set dataModified, build or change an event in Context.DataSet, pass the event's UID to
 * the editor and call EscapeButtonFunction(false) to leave the menu. The three setup accepts share
 * GetSettings, which copies every preference, colour and DXF/SVG field from the menus into
 * context. NewAcceptFunction resets the job to a header and an end-of-program event, then opens
 * the header menu, whose accept replaces the header at index 0. The group accepts copy the group's
 * values onto its member events and take start and end coordinates from the nearest position
 * events.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using PlasmaInterconStandalone.MessageBox;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone
{
    public partial class MainWindow : Window
    {
        #region Line, Arc, Circle, Frame, New File, Program Header, Group, and End Group Menu Functions

        /// <summary>
        /// Adds the line to data set with the specifications entered in by user
        /// </summary>
        private void LineAcceptFunction()
        {
            // Set before any check, so this accept always leaves the job flagged as unsaved, and
            // NewAcceptFunction will offer to save it.
            dataModified = true;
            lineMenu.CheckValues();
            // ToList gives AddLineData a new list that holds the same Data objects as the data
            // set, so the builder reads the current job without working on the collection itself.
            Data data = AddData.AddLineData(Context.DataSet.ToList(), currEvent);
            // The new event's UID goes to the editor before StoreInDataSet puts the event into the
            // job.
            editor.UpdateUID(data.UID);
            StoreInDataSet(data);
            // Passing false to EscapeButtonFunction closes the menu after the event has been
            // stored; the other accepts do the same.
            EscapeButtonFunction(false);
        }

        /// <summary>
        /// WHEN ACCEPT IS CHECKED ON ARC MENU: Check for conflicting info in each field then create arc
        /// </summary>
        private void ArcAcceptFunction()
        {
            // These start as "acceptable" and "can start". When cuttingItems is set, neither check
            // runs, so the arc is always added.
            bool arcValuesAcceptable = true;
            bool cantStart = false;
            // undoing is true only while the checks or the recalculation run and is set back to
            // false straight after, so it covers only those steps.
            UndoRedo.undoing = true;
            if (!cuttingItems) //conflicts already checked during cutting
            {
                arcValuesAcceptable = arcMenu.AllValuesAcceptable(arcMenu.ArcType);
                // True when the arc would be the first event of the job, which the second message
                // below forbids.
                cantStart = IsFirstEventCheck();    //check if arc is first event
            }
            else    //update arc after each cut
            {
                arcMenu.RecalculateParams();
            }
            UndoRedo.undoing = false;
            if (!arcValuesAcceptable)
            {
                // checkFailed tells callers the accept did not go through; the return leaves the
                // menu open and the data set unchanged.
                checkFailed = true;
                new RYOMessageBox("One of your fields contains invalid data. Please verify information entered.").ShowDialog();
                return;
            }
            if (cantStart)
            {
                checkFailed = true;
                new RYOMessageBox("Cannot start a job with an arc.").ShowDialog();
                return;
            }
            else
            {
                // Cleared on success so that an earlier failed attempt on this menu does not stay
                // flagged.
                checkFailed = false;
            }
            dataModified = true;
            Data data = AddData.AddArcData(Context.DataSet.ToList(), currEvent);
            editor.UpdateUID(data.UID);
            StoreInDataSet(data);
            EscapeButtonFunction(false);
        }

        /// <summary>
        /// Adds the circle frame to data set with the specifications entered in by user
        /// </summary>
        private void CircAcceptFunction()
        {
            bool diaIsZero = false;
            if (!cuttingItems)//conflicts already checked while cutting
            {
                // The test uses <= 0, so both zero and negative diameters are turned away, but
                // only when the user enters them by hand and not while cutting.
                diaIsZero = circMenu.CircFrameDia <= 0;
            }
            if (diaIsZero)
            {
                checkFailed = true;
                new RYOMessageBox("Circle diameter must be greater than 0").ShowDialog();
                App.LastFocusedElement.Focus(); //don't let user move away from this text box until they put in a valid value
                return;
            }
            dataModified = true;
            Data data = AddData.AddCircData(Context.DataSet.ToList(), currEvent);
            editor.UpdateUID(data.UID);
            StoreInDataSet(data);
            EscapeButtonFunction(false);
        }

        /// <summary>
        /// Adds the rectangular frame to data set with the specifications entered in by user
        /// </summary>
        private void RectAcceptFunction()
        {
            bool rectDimIsZero = false;
            if (!cuttingItems)//conflicts already checked while cutting
            {
                // Either dimension equal to 0 stops the accept; the check is skipped while
                // cutting.
                rectDimIsZero = recMenu.RecFrameLength == 0 || recMenu.RecFrameWidth == 0;
            }
            if (rectDimIsZero)
            {
                checkFailed = true;
                new RYOMessageBox("Length and Width cannot be 0").ShowDialog();
                App.LastFocusedElement.Focus(); //don't let user move away from this text box until they put in a valid value
                return;
            }
            dataModified = true;
            Data data = AddData.AddRectData(Context.DataSet.ToList(), currEvent);
            editor.UpdateUID(data.UID);
            StoreInDataSet(data);
            EscapeButtonFunction(false);
        }

        /// <summary>
        /// Applies the appearance menu. GetSettings rebuilds every brush in context from the menus'
        /// hex strings. The three centroid brushes are then copied into both setupMenu and
        /// prefSetupMenu, so the two menus show the new colours. Last, UpdateDataSetSettings and
        /// DisplayCommands run before the menu is closed.
        /// </summary>
        void SetupColorAcceptFunction()
        {
            dataModified = true;
            GetSettings();
            setupMenu.centroidBlueColor = context.centroidBlueColor;
            setupMenu.centroidYellowColor = context.centroidYellowColor;
            setupMenu.centroidWhiteColor = context.centroidWhiteColor;
            prefSetupMenu.centroidBlueColor = context.centroidBlueColor;
            prefSetupMenu.centroidYellowColor = context.centroidYellowColor;
            prefSetupMenu.centroidWhiteColor = context.centroidWhiteColor;
            UpdateDataSetSettings();
            DisplayCommands();
            EscapeButtonFunction(false);
        }

        /// <summary>
        /// Applies the setup preferences entered in by user
        /// </summary>
        private void SetupAcceptFunction()
        {
            dataModified = true;
            bool updateSubEvents = false;
            // The comparison must come before GetSettings, which writes
            // prefSetupMenu.LeadInOutFromCenterDia into context. updateSubEvents records whether
            // that lead-in/out setting changed in this accept.
            if (Context.LeadInOutFromCenterDia != prefSetupMenu.LeadInOutFromCenterDia)
            {
                updateSubEvents = true;
            }
            GetSettings();
            //add settings to context file
            if (context.ModalLinear.Equals("Yes"))
            {
                modalLinearMode = true;
            }
            else { modalLinearMode = false; }
            if (context.ModalArc.Equals("Yes"))
            {
                modalArcMode = true;
            }
            else { modalArcMode = false; }
            UpdateDataSetSettings();
            // When the lead-in/out setting changed, CheckAllMath(false, false) is run on the job,
            // and the early return skips EscapeButtonFunction on this path.
            if (updateSubEvents)
            {
                CheckAllMath(false, false);
                return;
            }
            EscapeButtonFunction(false);
        }

        /// <summary>
        /// GetSettings copies every setting, not only the DXF/SVG ones, so any change left in the
        /// other setup menus is stored too.
        /// </summary>
        private void DXFSVGPreferencesAcceptFunction()
        {
            dataModified = true;
            GetSettings();
            EscapeButtonFunction(false);
        }

        /// <summary>
        /// Copies the values from prefSetupMenu, setupMenu and dxfSvgSetupMenu into context, in
        /// that order. It is shared by the three setup accepts, so accepting any one of them stores
        /// all three groups.
        /// </summary>
        private void GetSettings()
        {
            //Setting
            context.CommentGen = prefSetupMenu.CommentGen;
            context.DetailedPrintout = prefSetupMenu.DetailedPrintout;
            context.KerfWidth = prefSetupMenu.KerfWidth;
            context.ModalLinear = prefSetupMenu.ModalLinear;
            context.ModalArc = prefSetupMenu.ModalArc;
            context.RotaryAxis = prefSetupMenu.RotaryAxis;
            context.RotaryAxisLetter = prefSetupMenu.RotaryAxisLetter;
            context.DecimalAccuracy = prefSetupMenu.DecimalAccuracy;
            context.DroUnits = prefSetupMenu.DroUnits;
            context.MachineUnits = prefSetupMenu.MachineUnits;
            context.LeadInOutFromCenterDia = prefSetupMenu.LeadInOutFromCenterDia;
            context.DXFGapTolerance = prefSetupMenu.DXFGapTolerance;
            context.DXFGapToleranceLowerBound = prefSetupMenu.DXFGapToleranceLowerBound;
            context.SVGBezierCurveTolerance = prefSetupMenu.SVGBezierCurveTolerance;
            context.NestRotation = prefSetupMenu.NestRotation;
            context.NestIterations = prefSetupMenu.NestIterations;
            context.CutterCompLookAhead = prefSetupMenu.CutterCompLookAhead;
            context.CutterCompGapTolerance = prefSetupMenu.CutterCompGapTolerance;
            context.InvertYAxis = prefSetupMenu.InvertYAxis;
            context.InvertXAxis = prefSetupMenu.InvertXAxis;

            // Set Appearance
            context.centroidBlueColor = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.BackColor);
            context.centroidYellowColor = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.HeadlineColor);
            context.centroidWhiteColor = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.BodyColor);

            context.FunctionBlueColor = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.FuncBackColor);
            context.FunctionBorderColor = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.FuncBordColor);

            context.GraphBack = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.GraphBackColor);
            context.GraphTHCOn = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.GraphTHCOnColor);
            context.GraphTHCOff = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.GraphTHCOffColor);
            context.GraphCrossHair = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.GraphCrossHairColor);
            context.GraphRapid  = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.GraphRapidColor);
            context.GraphScales = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.GraphScalesColor);    
            context.GraphHighlight = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.GraphHighlightColor);
            context.GraphHover = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.GraphHoverColor);
            context.DivLines = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.DivLinesColor);
            
            context.Highlight = (SolidColorBrush)new BrushConverter().ConvertFromString("#" + setupMenu.HighlightColor);

            // Set DXF/SVG settings
            context.DXFLeadType = dxfSvgSetupMenu.DXFLeadType;
            context.DXFLeadDir = dxfSvgSetupMenu.DXFLeadDir;
            context.DXFLeadInLength = dxfSvgSetupMenu.DXFLeadInLength;
            context.DXFLeadOutLength = dxfSvgSetupMenu.DXFLeadOutLength;
            context.DXFAutoAssignKerf = dxfSvgSetupMenu.DXFAutoAssignKerf;
            context.DXFApplyOnImport = dxfSvgSetupMenu.DXFApplyOnImport;
        }

        /// <summary>
        /// Used to create a new file in the program
        /// </summary>
        private void NewAcceptFunction()
        {
            // A null or empty name is refused, and so is ".icp" alone, which is an extension with
            // no name in front of it.
            if (String.IsNullOrEmpty(newMenu.FileName) || newMenu.FileName.Equals(".icp"))
            {
                new RYOMessageBox("Must Enter a File Name to Continue").ShowDialog();
                return;
            }
            if (dataModified)
            {
                SaveDialog.SaveDialogWindow saveDialog = new SaveDialog.SaveDialogWindow(ref context, SaveDialog.SaveDialogWindow.DialogType.New);
                saveDialog.ShowDialog();
                // "Save" saves and goes on, "Cancel" stops, and any other choice goes on without
                // saving. In both non-cancel cases the modified flag is cleared. A save that did
                // not happen, such as a cancelled Save As, stops as well.
                if (saveDialog.Selection.Equals("Save"))
                {
                    SaveAsFunction();
                    if (dataModified) return;
                }
                else if (saveDialog.Selection.Equals("Cancel"))
                {
                    return;
                }
                dataModified = false;
            }
            // Contains is used, not EndsWith: "part" becomes "part.icp", while a name that already
            // holds ".icp" anywhere is left as typed.
            if (!newMenu.FileName.Contains(".icp"))
            {
                newMenu.FileName += ".icp";
            }
            context.FileName = newMenu.FileName;
            newClicked = true;
            // The old job's events are removed from the data set and the editor is cleared before
            // the new file's two events are built.
            Context.DataSet.Clear();
            editor.Clear();

            UnselectAllEvents();
            // Builds exactly two events: index 0 is the Header with EventNumber 1, and index 1 is
            // EndProg with EventNumber 2. HeaderAcceptFunction later relies on the header being at
            // index 0.
            for (int i = 0; i < 2; i++)
            {
                Data temp = new Data();
                if (i == 0)
                {
                    temp.Type = Data.Shape.Header;
                    temp.EventNumber = i + 1;
                    temp.FileName = context.FileName;
                    // Drops the last four characters to get the job name, so "part.icp" gives the
                    // job name "part".
                    temp.JobName = context.FileName.Substring(0, context.FileName.Length - 4);
                }
                else
                {
                    temp.Type = Data.Shape.EndProg;
                    temp.EventNumber = i + 1;
                    temp.FileName = context.FileName;
                    temp.PostComment = "--- End of Program ---";
                }

                Context.DataSet.Add(temp);
            }
            // Selects the header, which is the event HeaderMenu edits next.
            currEvent = 0;
            DisplayCommands();
            EscapeButtonFunction(false);
            // Opening the header menu here means a new file goes straight on to its header. The
            // accept for that menu then leads to InsertMenu.
            HeaderMenu();
        }

        /// <summary>
        /// This function is responsible for creating an inter-con program header and replacing the header event in the main event set.
        /// </summary>
        private void HeaderAcceptFunction()
        {
            dataModified = true;
            // AddHeaderData builds a complete header event from the current job; it is given no
            // index, since the header always sits at index 0.
            Data data = AddData.AddHeaderData(Context.DataSet.ToList());
            editor.UpdateUID(data.UID);
            // The new header replaces the old one in place, so the number of events stays the
            // same.
            Context.DataSet[0] = data;
            // The file name is read back from the header, so a name changed in the header menu
            // becomes the window's file name.
            context.FileName = data.FileName;
            // Renumbers the events after the header change.
            InstructionNumberRecount();
            // When the header was opened through modify, the flag is cleared and the main menu
            // comes back. Otherwise, as after NewAcceptFunction, the insert menu opens so the user
            // can add events.
            if (modifyClicked)
            {
                modifyClicked = false;
                currMenu = Menu.Main;
                MainMenuShow();
                return;
            }
            InsertMenu();
        }
        /// <summary>
        /// Used when a group is started event in main data set
        /// </summary>
        private void GroupAcceptFunction()
        {
            dataModified = true;
            // lastPositionEvent gives the group event its end coordinates, and nextPositionEvent
            // gives its start coordinates; both are written at the end of this method.
            Data lastPositionEvent = HelperFunctions.GetLastPositionEvent(Context.DataSet.ToList(), currEvent);
            Data nextPositionEvent;
            //makes sure nextPositionEvent is inline with lastPositionEvent
            nextPositionEvent = HelperFunctions.GetNextPositionEvent(Context.DataSet.ToList(), currEvent);
            // Only one retry is made, starting one index further on. If that event does not match
            // either, it is used anyway.
            if (nextPositionEvent.GroupNumber != groupMenu.GroupNumber)
            {
                nextPositionEvent = HelperFunctions.GetNextPositionEvent(Context.DataSet.ToList(), currEvent + 1);
            }

            //make sure group UID doesn't match an existing UID, if so, make it a new UID
            Context.DataSet[currEvent].UID = UndoRedo.ValidateUID(Context.DataSet.ToList(), groupMenu.UID);
            // As in the other accepts, the editor saves the job before any of the group's values
            // change, so that an undo gives back the group start and end with the same name.
            editor.UpdateUID(Context.DataSet[currEvent].UID);

            //group event
            Context.DataSet[currEvent].GroupName = groupMenu.GroupName;
            // The menu's values are written onto the group start event first. With the name
            // "Bracket", the comment becomes "Group Bracket".
            Context.DataSet[currEvent].GroupNumber = groupMenu.GroupNumber;
            Context.DataSet[currEvent].KerfOff = groupMenu.KerfOff;
            Context.DataSet[currEvent].PostComment = "Group " + groupMenu.GroupName;
            Context.DataSet[currEvent].GroupApplication = groupMenu.GroupApplication;

            //subevent updates
            if (Context.DataSet[currEvent].Collapsed)
            {
                for (int index = 0; index < Context.DataSet[currEvent].SubEvents.Count; index++)
                {
                    //simple parameter updates
                    if (groupMenu.GroupApplication == Constants.GroupApplications.All ||
                        groupMenu.GroupApplication == Constants.GroupApplications.GeneralGroups)
                    {
                        // Lines and arcs take the group's kerf and feed rate override. The next
                        // block then clears their own lead-in and lead-out, so that later only the
                        // first and last events get the group's leads.
                        if (Context.DataSet[currEvent].SubEvents[index].Type == Data.Shape.Line || Context.DataSet[currEvent].SubEvents[index].Type == Data.Shape.Arc)
                        {
                            Context.DataSet[currEvent].SubEvents[index].KerfOff = groupMenu.KerfOff;
                            Context.DataSet[currEvent].SubEvents[index].FeedrateOverridePercentage = groupMenu.FeedrateOverridePercent;
                        }
                        //Since lead-ins/lead-outs are only on each design once within a group, you need to remove it from the subevents' parameters
                        if (Context.DataSet[currEvent].SubEvents[index].Type == Data.Shape.Line || Context.DataSet[currEvent].SubEvents[index].Type == Data.Shape.Arc)
                        {
                            Context.DataSet[currEvent].SubEvents[index].LeadInType = Constants.LeadType.None;
                            Context.DataSet[currEvent].SubEvents[index].LeadInLengthOrRadius = 0;
                            Context.DataSet[currEvent].SubEvents[index].LeadOutLengthOrRadius = 0;
                        }
                    }
                    if (groupMenu.GroupApplication == Constants.GroupApplications.Frames ||
                        groupMenu.GroupApplication == Constants.GroupApplications.All)
                    {
                        // For circle and rectangle frames whose cut direction differs from the
                        // group's, the frame is replaced by the reversed copy that the helper
                        // returns. Then every frame gets the group's lead-in type and radius and
                        // its lead-out radius.
                        if (Context.DataSet[currEvent].SubEvents[index].Type == Data.Shape.Circ || Context.DataSet[currEvent].SubEvents[index].Type == Data.Shape.Rect)
                        {
                            //handle cutdir change for frames
                            if (Context.DataSet[currEvent].SubEvents[index].Type == Data.Shape.Circ)
                            {
                                if (Context.DataSet[currEvent].SubEvents[index].CutDir != groupMenu.CutDir)
                                {
                                    Context.DataSet[currEvent].SubEvents[index] = HelperFunctions.ReverseCircle(Context.DataSet[currEvent].SubEvents[index]);
                                }
                            }
                            else
                            {
                                if (Context.DataSet[currEvent].SubEvents[index].CutDir != groupMenu.CutDir)
                                {
                                    Context.DataSet[currEvent].SubEvents[index] = HelperFunctions.ReverseRectangle(Context.DataSet[currEvent].SubEvents[index]);
                                }
                            }

                            Context.DataSet[currEvent].SubEvents[index].LeadInType = groupMenu.FirstEventLeadInType;
                            Context.DataSet[currEvent].SubEvents[index].LeadInLengthOrRadius = groupMenu.FirstEventLeadInRadius;
                            Context.DataSet[currEvent].SubEvents[index].LeadOutLengthOrRadius = groupMenu.LastEventLeadOutRadius;
                            (Constants.Direction LeadInDirectionForClosedFrame, string KerfSideAndOffsetForClosedFrame) = HelperFunctions.CheckLeadInDirAndKerfOffsetForFrame(Context.DataSet[currEvent].SubEvents[index].FrameType, Context.DataSet[currEvent].SubEvents[index].CutDir);

                            Context.DataSet[currEvent].SubEvents[index].KerfOff = KerfSideAndOffsetForClosedFrame;

                            if (Context.DataSet[currEvent].SubEvents[index].FrameType == Constants.FrameTypes.Center)
                            {
                                Context.DataSet[currEvent].SubEvents[index].LeadInDir = groupMenu.FirstEventLeadInDir;
                            }
                            else // closed frames
                            { 
                                Context.DataSet[currEvent].SubEvents[index].LeadInDir = LeadInDirectionForClosedFrame;
                            }                                       

                            // Lead geometry is recalculated only after type, lengths, direction
                            // and kerf are all set, since it is worked out from them. The result
                            // replaces the subevent.
                            Context.DataSet[currEvent].SubEvents[index] = LeadInOut.CalculateLeadInOut(Context.DataSet[currEvent].SubEvents[index]);

                            Context.DataSet[currEvent].SubEvents[index].FeedrateOverridePercentage = groupMenu.FeedrateOverridePercent;
                        }
                    }
                    if (groupMenu.GroupApplication == Constants.GroupApplications.DXFSVGImport ||
                        groupMenu.GroupApplication == Constants.GroupApplications.All)
                    {
                        // For an imported shape, the leads on each of its inner events are cleared
                        // first, so that only the container carries the group's lead-in, lead-out
                        // and kerf. When the cut direction changes, CutDir is set before
                        // ReverseDirectionOfSubEvents runs, so the helper sees the new direction.
                        if (Context.DataSet[currEvent].SubEvents[index].Type == Data.Shape.Unmodifiable)
                        {
                            //first delete any leadins and leadouts that exist since Inter-Con automatically assigned to shapes in DXF/SVG
                            for (int j = 0; j < Context.DataSet[currEvent].SubEvents[index].SubEvents.Count; j++)
                            {
                                Context.DataSet[currEvent].SubEvents[index].SubEvents[j].LeadInType = Constants.LeadType.None;
                                Context.DataSet[currEvent].SubEvents[index].SubEvents[j].LeadInLengthOrRadius = 0;
                                Context.DataSet[currEvent].SubEvents[index].SubEvents[j].LeadOutLengthOrRadius = 0;
                            }
                            Context.DataSet[currEvent].SubEvents[index].LeadInType = groupMenu.FirstEventLeadInType;
                            Context.DataSet[currEvent].SubEvents[index].LeadInDir = groupMenu.FirstEventLeadInDir;
                            Context.DataSet[currEvent].SubEvents[index].LeadInLengthOrRadius = groupMenu.FirstEventLeadInRadius;
                            Context.DataSet[currEvent].SubEvents[index].LeadOutLengthOrRadius = groupMenu.LastEventLeadOutRadius;
                            Context.DataSet[currEvent].SubEvents[index].KerfOff = groupMenu.KerfOff;
                            if (Context.DataSet[currEvent].SubEvents[index].CutDir != groupMenu.CutDir)
                            {
                                Context.DataSet[currEvent].SubEvents[index].CutDir = groupMenu.CutDir;
                                Context.DataSet[currEvent].SubEvents[index] = HelperFunctions.ReverseDirectionOfSubEvents(Context.DataSet[currEvent].SubEvents[index]);
                            }
                        }
                    }
                }

                // This runs after the filter loop, so for unmodifiable events the DXF/SVG presets
                // from context take the place of the lead values the group menu just set.
                if (groupMenu.ApplyDXFSVGPresets == true)
                {
                    // NumOfUnmodifiableEvents is counted down on the menu itself once for each
                    // unmodifiable event, whether or not kerf is auto-assigned. With 3 such
                    // events, the first two see 3 and 2 and are cut CCW, and the third sees 1 and
                    // is cut CW. The menu's count is lower once this loop ends.
                    for (int i = 0; i < Context.DataSet[currEvent].SubEvents.Count; i++)
                    {
                        if (Context.DataSet[currEvent].SubEvents[i].Type == Data.Shape.Unmodifiable)
                        {
                            Context.DataSet[currEvent].SubEvents[i].LeadInType = context.DXFLeadType;
                            Context.DataSet[currEvent].SubEvents[i].LeadInDir = context.DXFLeadDir;
                            Context.DataSet[currEvent].SubEvents[i].LeadInLengthOrRadius = context.DXFLeadInLength;

                            Context.DataSet[currEvent].SubEvents[i].LeadOutLengthOrRadius = context.DXFLeadOutLength;

                            if (context.DXFAutoAssignKerf == true)
                            {
                                // Auto-assigned kerf is always the string "Left"; the cut
                                // direction chosen below decides which side of the path that falls
                                // on.
                                Context.DataSet[currEvent].SubEvents[i].KerfOff = "Left";
                                string correctCutDir;
                                if (groupMenu.NumOfUnmodifiableEvents == 1)//only designed that needs to be inter-con cut is outside border, cut this outside border clockwise
                                {
                                    correctCutDir = "CW";
                                }
                                else
                                {
                                    //inner border or inner most border, then cut it counterclockwise
                                    correctCutDir = "CCW";
                                }

                                if (Context.DataSet[currEvent].SubEvents[i].CutDir != correctCutDir)
                                {
                                    Context.DataSet[currEvent].SubEvents[i].CutDir = correctCutDir;
                                    Context.DataSet[currEvent].SubEvents[i] = HelperFunctions.ReverseDirectionOfSubEvents(Context.DataSet[currEvent].SubEvents[i]);
                                }
                            }
                            groupMenu.NumOfUnmodifiableEvents--;
                        }
                    }
                }

                // Runs after the loop has cleared leads on lines and arcs. The first event with a
                // lead-in gets the group's lead-in values, and the last simple event gets the
                // group's lead-out values. Both indices come from the menu and point into
                // SubEvents here.
                if (groupMenu.GroupApplication == Constants.GroupApplications.All ||
                        groupMenu.GroupApplication == Constants.GroupApplications.GeneralGroups)
                {
                    Context.DataSet[currEvent].SubEvents[groupMenu.FirstEventWithLeadInIndex].LeadInType = groupMenu.FirstEventLeadInType;
                    Context.DataSet[currEvent].SubEvents[groupMenu.FirstEventWithLeadInIndex].LeadInDir = groupMenu.FirstEventLeadInDir;
                    Context.DataSet[currEvent].SubEvents[groupMenu.FirstEventWithLeadInIndex].LeadInLengthOrRadius = groupMenu.FirstEventLeadInRadius;
                    Context.DataSet[currEvent].SubEvents[groupMenu.FirstEventWithLeadInIndex] = LeadInOut.CalculateLeadInOut(Context.DataSet[currEvent].SubEvents[groupMenu.FirstEventWithLeadInIndex]);

                    Context.DataSet[currEvent].SubEvents[groupMenu.LastSimpleEventIndex].LeadInType = groupMenu.LastEventLeadOutType;
                    Context.DataSet[currEvent].SubEvents[groupMenu.LastSimpleEventIndex].LeadInDir = groupMenu.LastEventLeadOutDir;
                    Context.DataSet[currEvent].SubEvents[groupMenu.LastSimpleEventIndex].LeadOutLengthOrRadius = groupMenu.LastEventLeadOutRadius;
                    Context.DataSet[currEvent].SubEvents[groupMenu.LastSimpleEventIndex] = LeadInOut.CalculateLeadInOut(Context.DataSet[currEvent].SubEvents[groupMenu.LastSimpleEventIndex]);
                }

                //END GROUP
                Context.DataSet[currEvent].SubEvents[groupMenu.GroupEndEventIndex].GroupName = groupMenu.GroupName;
                Context.DataSet[currEvent].SubEvents[groupMenu.GroupEndEventIndex].PostComment = "End Group " + groupMenu.GroupName;
            }
            else
            {
                //general group parameter update
                for (int index = currEvent; index < groupMenu.GroupEndEventIndex; index++)
                {
                    if (groupMenu.GroupApplication == Constants.GroupApplications.All ||
                        groupMenu.GroupApplication == Constants.GroupApplications.GeneralGroups)
                    {
                        if (Context.DataSet[index].Type == Data.Shape.Line || Context.DataSet[index].Type == Data.Shape.Arc)
                        {
                            Context.DataSet[index].KerfOff = groupMenu.KerfOff;
                            Context.DataSet[index].FeedrateOverridePercentage = groupMenu.FeedrateOverridePercent;
                        }
                        //Since lead-ins/lead-outs are only on each design once within a group, you need to remove it from the groups' parameters
                        if (Context.DataSet[index].Type == Data.Shape.Line || Context.DataSet[index].Type == Data.Shape.Arc)
                        {
                            Context.DataSet[index].LeadInType = Constants.LeadType.None;
                            Context.DataSet[index].LeadInLengthOrRadius = 0;
                            Context.DataSet[index].LeadOutLengthOrRadius = 0;
                        }
                    }
                    if (groupMenu.GroupApplication == Constants.GroupApplications.Frames ||
                        groupMenu.GroupApplication == Constants.GroupApplications.All)
                    {
                        if (Context.DataSet[index].Type == Data.Shape.Circ || Context.DataSet[index].Type == Data.Shape.Rect)
                        {
                            if (Context.DataSet[index].Type == Data.Shape.Circ)
                            {
                                if (Context.DataSet[index].CutDir != groupMenu.CutDir)
                                {
                                    Context.DataSet[index] = HelperFunctions.ReverseCircle(Context.DataSet[index]);
                                }
                            }
                            else
                            {
                                if (Context.DataSet[index].CutDir != groupMenu.CutDir)
                                {
                                    Context.DataSet[index] = HelperFunctions.ReverseRectangle(Context.DataSet[index]);
                                }
                            }


                            Context.DataSet[index].LeadInType = groupMenu.FirstEventLeadInType;
                            Context.DataSet[index].LeadInLengthOrRadius = groupMenu.FirstEventLeadInRadius;
                            Context.DataSet[index].LeadOutLengthOrRadius = groupMenu.LastEventLeadOutRadius;

                            (Constants.Direction LeadInDirectionForClosedFrame, string KerfSideAndOffsetForClosedFrame) = HelperFunctions.CheckLeadInDirAndKerfOffsetForFrame(Context.DataSet[index].FrameType, Context.DataSet[index].CutDir);

                            Context.DataSet[index].KerfOff = KerfSideAndOffsetForClosedFrame;

                            if (Context.DataSet[index].FrameType == Constants.FrameTypes.Center)
                            {
                                Context.DataSet[index].LeadInDir = groupMenu.FirstEventLeadInDir;
                            }
                            else
                            {
                                Context.DataSet[index].LeadInDir = LeadInDirectionForClosedFrame;
                            }
                            Context.DataSet[index].FeedrateOverridePercentage = groupMenu.FeedrateOverridePercent;

                        }
                    }

                    if (groupMenu.GroupApplication == Constants.GroupApplications.DXFSVGImport ||
                        groupMenu.GroupApplication == Constants.GroupApplications.All)
                    {
                        if (Context.DataSet[index].Type == Data.Shape.Unmodifiable)
                        {
                            //first delete any leadins and leadouts that exist since Inter-Con automatically assigned to shapes in DXF/SVG
                            for (int j = 0; j < Context.DataSet[index].SubEvents.Count; j++)
                            {
                                Context.DataSet[index].SubEvents[j].LeadInType = Constants.LeadType.None;
                                Context.DataSet[index].SubEvents[j].LeadInLengthOrRadius = 0;
                                Context.DataSet[index].SubEvents[j].LeadOutLengthOrRadius = 0;
                            }
                            Context.DataSet[index].LeadInType = groupMenu.FirstEventLeadInType;
                            Context.DataSet[index].LeadInDir = groupMenu.FirstEventLeadInDir;
                            Context.DataSet[index].LeadInLengthOrRadius = groupMenu.FirstEventLeadInRadius;
                            Context.DataSet[index].LeadOutLengthOrRadius = groupMenu.LastEventLeadOutRadius;
                            Context.DataSet[index].KerfOff = groupMenu.KerfOff;
                            if (Context.DataSet[index].CutDir != groupMenu.CutDir)
                            {
                                Context.DataSet[index].CutDir = groupMenu.CutDir;
                                Context.DataSet[index] = HelperFunctions.ReverseDirectionOfSubEvents(Context.DataSet[index]);
                            }
                        }
                    }

                }

                // Same preset pass and countdown as in the collapsed branch, over the same index
                // range of the main data set.
                if (groupMenu.ApplyDXFSVGPresets == true)
                {
                    for (int i = currEvent; i < groupMenu.GroupEndEventIndex; i++)
                    {
                        if (Context.DataSet[i].Type == Data.Shape.Unmodifiable)
                        {
                            Context.DataSet[i].LeadInType = context.DXFLeadType;
                            Context.DataSet[i].LeadInDir = context.DXFLeadDir;
                            Context.DataSet[i].LeadInLengthOrRadius = context.DXFLeadInLength;

                            Context.DataSet[i].LeadOutLengthOrRadius = context.DXFLeadOutLength;

                            if (context.DXFAutoAssignKerf == true)
                            {
                                Context.DataSet[i].KerfOff = "Left";
                                string correctCutDir;
                                if (groupMenu.NumOfUnmodifiableEvents == 1)//only designed that needs to be inter-con cut is outside border, cut this outside border clockwise
                                {
                                    correctCutDir = "CW";
                                }
                                else
                                {
                                    //inner border or inner most border, then cut it counterclockwise
                                    correctCutDir = "CCW";
                                }

                                if (Context.DataSet[i].CutDir != correctCutDir)
                                {
                                    Context.DataSet[i].CutDir = correctCutDir;
                                    Context.DataSet[i] = HelperFunctions.ReverseDirectionOfSubEvents(Context.DataSet[i]);
                                }
                            }
                            groupMenu.NumOfUnmodifiableEvents--;
                        }
                    }
                }

                // Here FirstEventWithLeadInIndex and LastSimpleEventIndex are indices into the
                // main data set, not into SubEvents.
                if (groupMenu.GroupApplication == Constants.GroupApplications.All ||
                        groupMenu.GroupApplication == Constants.GroupApplications.GeneralGroups)
                {
                    Context.DataSet[groupMenu.FirstEventWithLeadInIndex].LeadInType = groupMenu.FirstEventLeadInType;
                    Context.DataSet[groupMenu.FirstEventWithLeadInIndex].LeadInDir = groupMenu.FirstEventLeadInDir;
                    Context.DataSet[groupMenu.FirstEventWithLeadInIndex].LeadInLengthOrRadius = groupMenu.FirstEventLeadInRadius;

                    Context.DataSet[groupMenu.LastSimpleEventIndex].LeadInType = groupMenu.LastEventLeadOutType;
                    Context.DataSet[groupMenu.LastSimpleEventIndex].LeadInDir = groupMenu.LastEventLeadOutDir;
                    Context.DataSet[groupMenu.LastSimpleEventIndex].LeadOutLengthOrRadius = groupMenu.LastEventLeadOutRadius;
                }

                //END GROUP
                Context.DataSet[groupMenu.GroupEndEventIndex].GroupName = groupMenu.GroupName;
                Context.DataSet[groupMenu.GroupEndEventIndex].PostComment = "End Group " + groupMenu.GroupName;
            }

            //assign positions to group event
            Context.DataSet[currEvent].ShadowStartX = nextPositionEvent.ShadowStartX;
            Context.DataSet[currEvent].ShadowStartY = nextPositionEvent.ShadowStartY;
            Context.DataSet[currEvent].StartX = nextPositionEvent.StartX;
            Context.DataSet[currEvent].StartY = nextPositionEvent.StartY;
            Context.DataSet[currEvent].LeadInStart = nextPositionEvent.LeadInStart;
            Context.DataSet[currEvent].LeadInType = nextPositionEvent.LeadInType;
            Context.DataSet[currEvent].LeadInLengthOrRadius = nextPositionEvent.LeadInLengthOrRadius;

            Context.DataSet[currEvent].ShadowEndX = lastPositionEvent.ShadowEndX;
            Context.DataSet[currEvent].ShadowEndY = lastPositionEvent.ShadowEndY;
            Context.DataSet[currEvent].EndX = lastPositionEvent.EndX;
            Context.DataSet[currEvent].EndY = lastPositionEvent.EndY;
            Context.DataSet[currEvent].LeadOutEnd = lastPositionEvent.LeadOutEnd;
            Context.DataSet[currEvent].LeadOutLengthOrRadius = lastPositionEvent.LeadOutLengthOrRadius;

            // Renumbers the instructions after the group's events have changed.
            InstructionNumberRecount();
            EscapeButtonFunction(false);
        }

        /// <summary>
        /// Used when group end event is added to main event set
        /// </summary>
        private void GroupEndAcceptFunction()
        {
            // Gives the end-group event at currEvent the same position fields as a group start,
            // taken from the surrounding position events. The difference is that LeadInType comes
            // from the last position event rather than the next. No values from the menu are read.
            Data lastPositionEvent = HelperFunctions.GetLastPositionEvent(Context.DataSet.ToList(), currEvent);
            Data nextPositionEvent;
            nextPositionEvent = HelperFunctions.GetNextPositionEvent(Context.DataSet.ToList(), currEvent);

            Context.DataSet[currEvent].ShadowStartX = nextPositionEvent.ShadowStartX;
            Context.DataSet[currEvent].ShadowStartY = nextPositionEvent.ShadowStartY;
            Context.DataSet[currEvent].StartX = nextPositionEvent.StartX;
            Context.DataSet[currEvent].StartY = nextPositionEvent.StartY;
            Context.DataSet[currEvent].LeadInStart = nextPositionEvent.LeadInStart;
            Context.DataSet[currEvent].LeadInLengthOrRadius = nextPositionEvent.LeadInLengthOrRadius;

            Context.DataSet[currEvent].ShadowEndX = lastPositionEvent.ShadowEndX;
            Context.DataSet[currEvent].ShadowEndY = lastPositionEvent.ShadowEndY;
            Context.DataSet[currEvent].EndX = lastPositionEvent.EndX;
            Context.DataSet[currEvent].EndY = lastPositionEvent.EndY;
            Context.DataSet[currEvent].LeadOutEnd = lastPositionEvent.LeadOutEnd;
            Context.DataSet[currEvent].LeadInType = lastPositionEvent.LeadInType;
            Context.DataSet[currEvent].LeadOutLengthOrRadius = lastPositionEvent.LeadOutLengthOrRadius;
            // Renumbers before the menu closes, as GroupAcceptFunction does.
            InstructionNumberRecount();
            EscapeButtonFunction(false);
        }

        private void RepeatAcceptFunction()
        {
            // A start or end event of 0 is refused only when the user enters it; while cutting,
            // both checks are skipped and the repeat is built as it stands.
            if (repeatMenu.StartEvent == 0 && !cuttingItems)
            {
                checkFailed = true;
                new RYOMessageBox("Start Event cannot be 0").ShowDialog();
                return;
            }
            if (repeatMenu.EndEvent == 0 && !cuttingItems)
            {
                checkFailed = true;
                new RYOMessageBox("End Event cannot be 0").ShowDialog();
                return;
            }

            dataModified = true;
            // Like the other shape accepts, the repeat event is built from a copy of the list at
            // currEvent, its UID goes to the editor, and it is stored.
            Data data = AddData.AddRepeatData(Context.DataSet.ToList(), currEvent);
            editor.UpdateUID(data.UID);
            StoreInDataSet(data);
            // These two helpers work on the event at currEvent after it has been stored, and set
            // its subevents' event numbers and parent types from it.
            HelperFunctions.UpdateSubEventEventNumber(Context.DataSet[currEvent]);
            HelperFunctions.UpdateSubEventParentType(Context.DataSet[currEvent]);
            EscapeButtonFunction(false);
        }
        #endregion
    }
}
