/*
 * Manages the window's function-key bar and menu changes, the math help panel, copying values
 * between the left and right panels, printing, checking every event, and the accept step for each
 * event. SetButtonsForEventMenu and the per-menu setters only attach Click handlers with +=, so
 * every caller shown here runs Cleanse_Buttons first; calling a setter twice without that would
 * attach each handler twice. CheckAllMath walks the whole data set through the shared currEvent
 * and currMenu fields. For each event it runs ModifyFunction and then EventAcceptFunction, so
 * every accept function sees the event being checked. RemoveUnpairedGroups,
 * ExpandAllGroupsInMainDataSet and ResetCollapsedGroups prepare the list before that pass and
 * restore it after.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Color = System.Windows.Media.Color;

namespace PlasmaInterconStandalone
{
    public partial class MainWindow
    {
        #region Math Help & Escape

        /// <summary>
        /// Keeps the current event menu's buttons but moves f6 from opening math help to hiding it,
        /// and adds f11 to toggle the math graphics. mathHelpMode and subMenu mark the mode until
        /// CloseMathHelp clears them.
        /// </summary>
        public void MathHelpMenu()
        {
            subMenu = Menu.MathHelp;
            mathHelpMode = true;
            Cleanse_Buttons();
            SetButtonsForEventMenu();
            // SetButtonsForEventMenu has just attached Math_Help_Click to f6 for most menus.
            // Without removing it, one press would both open and hide math help. Removing a
            // handler that is not attached, as in the Group menu, does nothing.
            f6Button.Click -= Math_Help_Click;
            f6Button.Click += Hide_Math_Click;
            f6ButtonContent.Text = "Hide Math";
            ShowButton(f11Button);
            f11Button.Click += MH_Graphic_On_Off_Click;
            f11ButtonContent.Text = "Graphic On/Off";

            // mathHelpGraphicsOn is not reset here, so the graphics are drawn on opening only if
            // they were left on.
            if (mathHelpGraphicsOn)
                MathHelp.MathHelpGraphics();

            // The view model is kept in mathHelpMenu; CloseMathHelp removes the panel again
            // through navigator.CloseLeftView.
            mathHelpMenu = navigator.LoadMathHelpMenuViewModel();
            // The panel's view appears at the next layout pass, so its first selector is focused
            // after it.
            Dispatcher.BeginInvoke(new System.Action(SetFocusOnFirstElementSubMenu), System.Windows.Threading.DispatcherPriority.Input);
        }

        /// <summary>
        /// Resets the math help state and closes the left panel and help. When calledFromRestore is
        /// true it stops there, and focus and the button bar are left to the caller. Otherwise
        /// focus goes back to the right-panel element, its highlight border is removed and the
        /// event menu buttons are rebuilt.
        /// </summary>
        private void CloseMathHelp(bool calledFromRestore = false)
        {
            mathHelpMode = false;
            // Back (EscapeButtonFunction) leaves the event menu again only once subMenu is Main.
            subMenu = Menu.Main;
            navigator.CloseLeftView();
            Help.CloseHelp();

            if (calledFromRestore)
                return;

            // rightFocusedElement must be set and must be a Control. A null fails at Focus, and
            // any other type fails the cast on the next line.
            rightFocusedElement.Focus();
            var rightControl = (Control) rightFocusedElement;
            // Zero thickness and a fully transparent brush (alpha 0) together remove the focus
            // border drawn on the right element.
            rightControl.BorderThickness = new Thickness(0);
            rightControl.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            Cleanse_Buttons();
            SetButtonsForEventMenu();
        }

        /// <summary>
        /// Copies the text of the left-panel TextBox into the right-side value named after the
        /// right element, then restores focus to App.LastFocusedElement.
        /// </summary>
        private void RightCopyFunction()
        {
            // Casting null gives null, so the next line's null check covers an unset right
            // element. A non-null object that is not a FrameworkElement throws here instead.
            var rightElement = (FrameworkElement) rightFocusedElement;
            if (rightElement == null || !(leftFocusedElement is TextBox))
                return;
            // The comparison is exact and case-sensitive, so only the text "UNKNOWN" is held back;
            // "unknown" would be copied.
            if (!((TextBox) leftFocusedElement).Text.Equals("UNKNOWN"))
                SetValue(rightElement.Name, ((TextBox) leftFocusedElement).Text);

            if (App.LastFocusedElement != null)
                App.LastFocusedElement.Focus();
        }

        /// <summary>
        /// Copies in the other direction: text from the right-panel TextBox goes to the sub-menu
        /// value named after the left element. There is no "UNKNOWN" filter on this path.
        /// </summary>
        private void LeftCopyFunction()
        {
            var leftElement = (FrameworkElement) leftFocusedElement;
            if (leftElement == null || !(rightFocusedElement is TextBox))
                return;

            SetValueSubMenu(leftElement.Name, ((TextBox) rightFocusedElement).Text);

            if (App.LastFocusedElement != null)
                App.LastFocusedElement.Focus();
        }

        /// <summary>
        /// mode 0 prints the event data only, mode 1 prints only the graph image, and any other
        /// value prints the data followed by the image. The Print object is built before the dialog
        /// opens, but nothing is sent unless ShowDialog returns true; false or null cancels the
        /// job.
        /// </summary>
        private void PrintFunction(int mode)
        {
            // ToList takes a snapshot of the data set, so the printout reflects the events as they
            // are now. The rotary flag is true only for the exact string "Yes".
            var printer = new Print(Context.DataSet.ToList(), Context.RotaryAxis.Equals("Yes"), Context.DecimalAccuracy);
            printer.SetFontFamily(Context.fontFam);
            printer.SetFontSize(Context.fontSizeSmall);
            var print = new PrintDialog();
            if (print.ShowDialog() == true)
            {
                IDocumentPaginatorSource document;
                if (mode == 0)
                {
                    // A detailed printout needs only ParseDataDetailed. A simple one needs
                    // ParseDataSimple followed by AddDataToFlowDocument.
                    if (Context.DetailedPrintout.Equals("Enabled"))
                    {
                        printer.ParseDataDetailed();
                    }
                    else
                    {
                        printer.ParseDataSimple();
                        printer.AddDataToFlowDocument();
                    }
                }
                else if (mode == 1)
                {
                    // The FullGraph element is rendered to a bitmap so it can go into the flow
                    // document as an Image.
                    var image = new Image {Source = HelperFunctions.ConvertToBitmapSource(FullGraph)};
                    printer.AddImageToFlowDocument(image);
                }
                else
                {
                    // The bitmap is captured before the data is parsed, but it is added to the
                    // document only after the data.
                    var image = new Image {Source = HelperFunctions.ConvertToBitmapSource(FullGraph)};
                    if (Context.DetailedPrintout.Equals("Enabled"))
                    {
                        printer.ParseDataDetailed();
                    }
                    else
                    {
                        printer.ParseDataSimple();
                        printer.AddDataToFlowDocument();
                    }

                    printer.AddImageToFlowDocument(image);
                }

                // The flow document's paginator splits the content into pages. The second argument
                // is the job description shown in the print queue.
                document = printer.GetFlowDocument();
                print.PrintDocument(document.DocumentPaginator, "Plasma Intercon Job");
            }
        }
        #endregion

        #region Set Button Functionality

        /// <summary>
        /// Picks the button setter for the shape menu in currMenu. Any other menu, such as Main,
        /// Header, Footer, GroupEnd, Unmodifiable or Setup, matches no case and leaves the bar
        /// unchanged. Unmodifiable has its own public setter.
        /// </summary>
        private void SetButtonsForEventMenu()
        {
            switch (currMenu)
            {
                case Menu.Rapid:
                    SetButtonsForRapidMenu();
                    break;
                case Menu.Line:
                    SetButtonsForLineMenu();
                    break;
                case Menu.Arc:
                    SetButtonsForArcMenu();
                    break;
                case Menu.CircFrame:
                    SetButtonsForCircFrameMenu();
                    break;
                case Menu.RecFrame:
                    SetButtonsForRectFrameMenu();
                    break;
                case Menu.Group:
                    SetButtonsForGroupMenu();
                    break;
                case Menu.Repeat:
                    SetButtonsForRepeatMenu();
                    break;
                case Menu.Rotate:
                    SetButtonsForRotateMenu();
                    break;
                case Menu.Mirror:
                    SetButtonsForMirrorMenu();
                    break;
                case Menu.Nest:
                    SetButtonsForNestMenu();
                    break;
            }
        }

        /// <summary>
        /// Every shape setter shares one layout: Back on Escape, Graph on f8, Teach on f9, and
        /// Accept on f10 wired to that shape's accept handler, with f11 and f12 hidden. The rapid
        /// menu differs from the line menu only in hiding f5 (Help).
        /// </summary>
        private void SetButtonsForRapidMenu()
        {
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;
            f1ButtonContent.Text = "Abs Inc";
            f1Button.Click += AbsInc_Click;
            HideButton(f2Button);
            HideButton(f3Button);
            HideButton(f4Button);
            HideButton(f5Button);
            f6ButtonContent.Text = "Math Help";
            f6Button.Click += Math_Help_Click;
            HideButton(f7Button);
            f8ButtonContent.Text = "Graph";
            f8Button.Click += Graph_Click;
            f9ButtonContent.Text = "Teach";
            f9Button.Click += Teach_Mode_Click;
            f10ButtonContent.Text = "Accept";
            f10Button.Click += Rapid_Accept_Click;
            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// Adds Abs Inc on f1, Help on f5 and Math Help on f6, with f2 to f4 and f7 hidden.
        /// </summary>
        private void SetButtonsForLineMenu()
        {
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;
            f1ButtonContent.Text = "Abs Inc";
            f1Button.Click += AbsInc_Click;
            HideButton(f2Button);
            HideButton(f3Button);
            HideButton(f4Button);
            f5ButtonContent.Text = "Help";
            f5Button.Click += Help_Click;
            f6ButtonContent.Text = "Math Help";
            f6Button.Click += Math_Help_Click;
            HideButton(f7Button);
            f8ButtonContent.Text = "Graph";
            f8Button.Click += Graph_Click;
            f9ButtonContent.Text = "Teach";
            f9Button.Click += Teach_Mode_Click;
            f10ButtonContent.Text = "Accept";
            f10Button.Click += Line_Accept_Click;
            HideButton(f11Button);
            HideButton(f12Button);
        }


        /// <summary>
        /// Same layout as the line menu; only the f10 handler differs.
        /// </summary>
        private void SetButtonsForArcMenu()
        {
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;
            f1ButtonContent.Text = "Abs Inc";
            f1Button.Click += AbsInc_Click;
            HideButton(f2Button);
            HideButton(f3Button);
            HideButton(f4Button);
            f5ButtonContent.Text = "Help";
            f5Button.Click += Help_Click;
            f6ButtonContent.Text = "Math Help";
            f6Button.Click += Math_Help_Click;
            HideButton(f7Button);
            f8ButtonContent.Text = "Graph";
            f8Button.Click += Graph_Click;
            f9ButtonContent.Text = "Teach";
            f9Button.Click += Teach_Mode_Click;
            f10ButtonContent.Text = "Accept";
            f10Button.Click += Arc_Accept_Click;
            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// Same layout as the line menu, with f10 going to Circ_Accept_Click.
        /// </summary>
        private void SetButtonsForCircFrameMenu()
        {
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;
            f1ButtonContent.Text = "Abs Inc";
            f1Button.Click += AbsInc_Click;
            HideButton(f2Button);
            HideButton(f3Button);
            HideButton(f4Button);
            f5ButtonContent.Text = "Help";
            f5Button.Click += Help_Click;
            f6ButtonContent.Text = "Math Help";
            f6Button.Click += Math_Help_Click;
            HideButton(f7Button);
            f8ButtonContent.Text = "Graph";
            f8Button.Click += Graph_Click;
            f9ButtonContent.Text = "Teach";
            f9Button.Click += Teach_Mode_Click;
            f10ButtonContent.Text = "Accept";
            f10Button.Click += Circ_Accept_Click;
            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// Same layout as the line menu, with f10 going to Rect_Accept_Click.
        /// </summary>
        private void SetButtonsForRectFrameMenu()
        {
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;
            f1ButtonContent.Text = "Abs Inc";
            f1Button.Click += AbsInc_Click;
            HideButton(f2Button);
            HideButton(f3Button);
            HideButton(f4Button);
            f5ButtonContent.Text = "Help";
            f5Button.Click += Help_Click;
            f6ButtonContent.Text = "Math Help";
            f6Button.Click += Math_Help_Click;
            HideButton(f7Button);
            f8ButtonContent.Text = "Graph";
            f8Button.Click += Graph_Click;
            f9ButtonContent.Text = "Teach";
            f9Button.Click += Teach_Mode_Click;
            f10ButtonContent.Text = "Accept";
            f10Button.Click += Rect_Accept_Click;
            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// This is the only shape menu with Apply Presets on f7. It has no Abs Inc, Help or Math
        /// Help buttons.
        /// </summary>
        private void SetButtonsForGroupMenu()
        {
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;
            HideButton(f1Button);
            HideButton(f2Button);
            HideButton(f3Button);
            HideButton(f4Button);
            HideButton(f5Button);
            HideButton(f6Button);
            f7ButtonContent.Text = "Apply Presets";
            f7Button.Click += Group_Apply_Presets_Click;
            f8ButtonContent.Text = "Graph";
            f8Button.Click += Graph_Click;
            f9ButtonContent.Text = "Teach";
            f9Button.Click += Teach_Mode_Click;
            f10ButtonContent.Text = "Accept";
            f10Button.Click += Group_Accept_Click;
            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// Like the line menu but without Abs Inc on f1.
        /// </summary>
        private void SetButtonsForRepeatMenu()
        {
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;
            HideButton(f1Button);
            HideButton(f2Button);
            HideButton(f3Button);
            HideButton(f4Button);
            f5ButtonContent.Text = "Help";
            f5Button.Click += Help_Click;
            f6ButtonContent.Text = "Math Help";
            f6Button.Click += Math_Help_Click;
            HideButton(f7Button);
            f8ButtonContent.Text = "Graph";
            f8Button.Click += Graph_Click;
            f9ButtonContent.Text = "Teach";
            f9Button.Click += Teach_Mode_Click;
            f10ButtonContent.Text = "Accept";
            f10Button.Click += Repeat_Accept_Click;
            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// Same layout as the line menu, with f10 going to Rotate_Accept_Click.
        /// </summary>
        private void SetButtonsForRotateMenu()
        {
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;
            f1ButtonContent.Text = "Abs Inc";
            f1Button.Click += AbsInc_Click;
            HideButton(f2Button);
            HideButton(f3Button);
            HideButton(f4Button);
            f5ButtonContent.Text = "Help";
            f5Button.Click += Help_Click;
            f6ButtonContent.Text = "Math Help";
            f6Button.Click += Math_Help_Click;
            HideButton(f7Button);
            f8ButtonContent.Text = "Graph";
            f8Button.Click += Graph_Click;
            f9ButtonContent.Text = "Teach";
            f9Button.Click += Teach_Mode_Click;
            f10ButtonContent.Text = "Accept";
            f10Button.Click += Rotate_Accept_Click;
            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// Like the repeat menu: no Abs Inc, but Help and Math Help are kept.
        /// </summary>
        private void SetButtonsForMirrorMenu()
        {
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;
            HideButton(f1Button);
            HideButton(f2Button);
            HideButton(f3Button);
            HideButton(f4Button);
            f5ButtonContent.Text = "Help";
            f5Button.Click += Help_Click;
            f6ButtonContent.Text = "Math Help";
            f6Button.Click += Math_Help_Click;
            HideButton(f7Button);
            f8ButtonContent.Text = "Graph";
            f8Button.Click += Graph_Click;
            f9ButtonContent.Text = "Teach";
            f9Button.Click += Teach_Mode_Click;
            f10ButtonContent.Text = "Accept";
            f10Button.Click += Mirror_Accept_Click;
            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// Unlike the other shape menus, the nest menu hides f8, so it has no Graph button.
        /// </summary>
        public void SetButtonsForNestMenu()
        {
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;
            HideButton(f1Button);
            HideButton(f2Button);
            HideButton(f3Button);
            HideButton(f4Button);
            f5ButtonContent.Text = "Help";
            f5Button.Click += Help_Click;
            f6ButtonContent.Text = "Math Help";
            f6Button.Click += Math_Help_Click;
            HideButton(f7Button);
            HideButton(f8Button);
            f9ButtonContent.Text = "Teach";
            f9Button.Click += Teach_Mode_Click;
            f10ButtonContent.Text = "Accept";
            f10Button.Click += Nest_Accept_Click;
            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// Offers Move Start Back and Move Start Forward on f2 and f3, plus Graph and Accept.
        /// Teach, Help and Math Help are all hidden.
        /// </summary>
        public void SetButtonsForUnmodifiableMenu()
        {
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;
            HideButton(f1Button);
            f2Button.Click += Move_Start_Backward_Click;
            f2ButtonContent.Text = "Move Start Back";
            f3Button.Click += Move_Start_Forward_Click;
            f3ButtonContent.Text = "Move Start Forward";
            HideButton(f4Button);
            HideButton(f5Button);
            HideButton(f6Button);
            HideButton(f7Button);
            f8Button.Click += Graph_Click;
            f8ButtonContent.Text = "Graph";
            HideButton(f9Button);
            f10ButtonContent.Text = "Accept";
            f10Button.Click += Unmodifiable_Accept_Click;
            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// Builds the full math help bar. It starts from Cleanse_Buttons and ShowAllButtons because
        /// it uses nearly every key, then hides only f9 and f12.
        /// </summary>
        public void SetButtonsForMathHelp()
        {
            Cleanse_Buttons();
            ShowAllButtons();
            EscapeButton.Click += EscapeButton_Click;
            EscapeButtonContent.Text = "Back";
            f1Button.Click += Prev_Solution_Click;
            f1ButtonContent.Text = "Prev Soln";
            f2Button.Click += Next_Solution_Click;
            f2ButtonContent.Text = "Next Soln";
            f3Button.Click += Clear_All_Click;
            f3ButtonContent.Text = "Clear All";
            f4Button.Click += Prev_Solver_Click;
            f4ButtonContent.Text = "Prev Solver";
            f5Button.Click += Next_Solver_Click;
            f5ButtonContent.Text = "Next Solver";
            f6Button.Click += Hide_Math_Click;
            f6ButtonContent.Text = "Hide Math";
            f7Button.Click += Copy_Left_Click;
            f7ButtonContent.Text = "Copy <<";
            f8Button.Click += Copy_Right_Click;
            f8ButtonContent.Text = "Copy >>";
            HideButton(f9Button);
            // f10 is always labelled Accept, but it gets a handler only for the menus listed
            // below, using the same mapping as SetButtonsForEventMenu.
            f10ButtonContent.Text = "Accept";
            switch (currMenu)
            {
                case Menu.Arc:
                    f10Button.Click += Arc_Accept_Click;
                    break;
                case Menu.CircFrame:
                    f10Button.Click += Circ_Accept_Click;
                    break;
                case Menu.Line:
                    f10Button.Click += Line_Accept_Click;
                    break;
                case Menu.RecFrame:
                    f10Button.Click += Rect_Accept_Click;
                    break;
                case Menu.Rapid:
                    f10Button.Click += Rapid_Accept_Click;
                    break;
                case Menu.Group:
                    f10Button.Click += Group_Accept_Click;
                    break;
                case Menu.Repeat:
                    f10Button.Click += Repeat_Accept_Click;
                    break;
                case Menu.Rotate:
                    f10Button.Click += Rotate_Accept_Click;
                    break;
                case Menu.Mirror:
                    f10Button.Click += Mirror_Accept_Click;
                    break;
                case Menu.Nest:
                    f10Button.Click += Nest_Accept_Click;
                    break;
            }

            f11Button.Click += MH_Graphic_On_Off_Click;
            f11ButtonContent.Text = "Graphic On/Off";
            HideButton(f12Button);
        }

        #endregion

        #region Check Math

        /// <summary>
        /// Re-runs every event through its own menu's load and accept steps, in list order,
        /// stopping at the first event that fails. On failure that event is left selected and open
        /// for modifying. On success the previous menu, flags, selection, placeholder and collapsed
        /// groups are restored. fromCut forces a return to the main menu and suppresses the graph
        /// highlight. fromPost applies nest group ranges for every nest and skips DisplayCommands.
        /// </summary>
        public void CheckAllMath(bool fromCut = false, bool fromPost = false)
        {
            // checking stays true for the whole pass and is cleared after the loop. checkFailed is
            // tested after each accept and can also be set here when a nest points at something
            // other than a group.
            checking = true;
            failed = false;
            checkFailed = false;
            var failedEvent = 0;
            // These values are saved so the success path can restore them after the loop has
            // reused currMenu and currEvent.
            var previousMenu = currMenu;
            var previousInsertingFromHeader = insertingFromHeader;
            var previousModifyClicked = modifyClicked;
            // The event number is stored rather than the index, because removing the placeholder
            // and expanding groups shift indices; it is mapped back to an index after the loop.
            var eventNumber = Context.DataSet[currEvent].EventNumber;
            // If the placeholder is not in the list, IndexOf gives -1 and Remove changes nothing.
            var placeholderIndex = Context.DataSet.IndexOf(Placeholder);
            Context.DataSet.Remove(Placeholder);
            currMenu = Menu.Main;
            // Expanding every collapsed group makes each sub-event a top-level row, so the loop
            // visits it. The returned indices are used to collapse the groups again on success.
            var collapsedGroups = ExpandAllGroupsInMainDataSet();

            int startIndex;
            // startIndex is the index of the current event, unless the placeholder was present and
            // shares that event number. In that case it is the index of the event one number
            // lower; for example, a placeholder and current event both numbered 7 give the index
            // of event 6.
            if (Placeholder.EventNumber != eventNumber || placeholderIndex == -1)
                startIndex = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList(), eventNumber);
            else
                startIndex = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList(), Placeholder.EventNumber - 1);

            // Every group is expanded at this point, and RemoveUnpairedGroups ignores only
            // collapsed ones, so all Group and GroupEnd markers are checked for pairing before
            // UIDs are validated and the loop runs.
            RemoveUnpairedGroups();
            UndoRedo.ValidateAllUID(Context.DataSet.ToList());
            // Indexing Count - 1 requires the data set to be non-empty.
            Context.DataSet[Context.DataSet.Count - 1].SkipEventList.Clear();

            // The loop starts at 1, so entry 0 is never checked. Because the loop variable is the
            // currEvent field itself, every call inside sees the event being checked.
            for (currEvent = 1; currEvent < Context.DataSet.Count; currEvent++)
            {
                // A nest's group ranges are applied when called from post, when the nest comes
                // before startIndex, or when the start event itself is a nest.
                if ((fromPost || startIndex > currEvent || Context.DataSet[startIndex].Type == Data.Shape.Nest)
                    && Context.DataSet[currEvent].Type == Data.Shape.Nest)
                {
                    // For each group start event number held by the nest, the matching row must be
                    // a Group; any other type fails the check at this nest. The group's end is the
                    // last sub-event's number if the group is collapsed, otherwise the first
                    // GroupEnd at or after it. That whole range is then marked as skipped.
                    for (var k = 0; k < Context.DataSet[currEvent].GroupEventStartList.Count; k++)
                    {
                        var groupStart = Context.DataSet[currEvent].GroupEventStartList[k];
                        var groupIndex = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList(), groupStart);
                        if (Context.DataSet[groupIndex].Type != Data.Shape.Group)
                        {
                            checkFailed = true;
                            break;
                        }

                        var groupEndEvent = 0;
                        if (Context.DataSet[groupIndex].Collapsed)
                        {
                            var subEvents = Context.DataSet[groupIndex].SubEvents;
                            groupEndEvent = subEvents[subEvents.Count - 1].EventNumber;
                        }
                        else
                        {
                            for (var p = groupIndex; p < Context.DataSet.Count; p++)
                            {
                                if (Context.DataSet[p].Type == Data.Shape.GroupEnd)
                                {
                                    groupEndEvent = Context.DataSet[p].EventNumber;
                                    break;
                                }
                            }
                        }

                        HelperFunctions.SetSkipEventTrueForRange(new Data {StartEvent = groupStart, EndEvent = groupEndEvent}, Context.DataSet.ToList());
                    }

                    // A nest handled in this branch is not itself modified or accepted; the loop
                    // moves on unless one of its groups failed.
                    if (!checkFailed)
                        continue;

                    failedEvent = currEvent;
                    break;
                }

                // Group markers are not recomputed. Only their own skip flag and their sub-events'
                // flags are cleared.
                if (Context.DataSet[currEvent].Type == Data.Shape.Group)
                {
                    Context.DataSet[currEvent].SkipEvent = false;
                    if (Context.DataSet[currEvent].SubEvents.Count > 0)
                        HelperFunctions.SetSkipEventFalseAllEvents(Context.DataSet[currEvent].SubEvents);
                }
                else
                {
                    // EventAcceptFunction dispatches on currMenu, so the accept that runs is
                    // whichever menu ModifyFunction left open for this event.
                    ModifyFunction();
                    EventAcceptFunction();
                    UnselectEvent(currEvent, true);
                    // Skip flags are cleared after the accept. A nest later in the list can set
                    // them again for its group ranges.
                    Context.DataSet[currEvent].SkipEvent = false;
                    if (Context.DataSet[currEvent].SubEvents.Count > 0)
                        HelperFunctions.SetSkipEventFalseAllEvents(Context.DataSet[currEvent].SubEvents);

                    if (checkFailed)
                    {
                        failedEvent = currEvent;
                        break;
                    }
                }
            }

            // These flags are reset whether or not the check failed.
            checking = false;
            insertingNewItem = false;
            cuttingItems = false;
            groupingItems = false;

            if (!fromPost)
                DisplayCommands();

            // failed stays true for the caller, and checkFailed is cleared for the next run. On
            // this path the placeholder is not re-inserted and expanded groups stay expanded.
            if (checkFailed)
            {
                failed = true;
                checkFailed = false;
                currEvent = failedEvent;
                SelectEvent(currEvent, true);
                ModifyFunction();
            }
            else
            {
                modifyClicked = previousModifyClicked;
                insertingFromHeader = previousInsertingFromHeader;
                // The saved event number is mapped to an index in the expanded list before the
                // groups are collapsed again.
                currEvent = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList(), eventNumber);
                ResetCollapsedGroups(collapsedGroups);

                // Index 0 or -1 means there is nothing to restore. The groups are collapsed again
                // first, so the saved index refers to the same list shape that IndexOf saw.
                if (placeholderIndex > 0)
                    Context.DataSet.Insert(placeholderIndex, Placeholder);

                currMenu = previousMenu;
                // In modal line or arc mode, and when not modifying, the insert menu and the same
                // shape menu reopen for the next entry. Cut, modify, group, group end,
                // unmodifiable and setup return to the main menu with the event selected.
                // Everything else returns to the insert menu.
                if (currMenu == Menu.Line && modalLinearMode && !modifyClicked)
                {
                    InsertMenu();
                    LineMenu();
                }
                else if (currMenu == Menu.Arc && modalArcMode && !modifyClicked)
                {
                    InsertMenu();
                    ArcMenu();
                }
                else if (fromCut || modifyClicked || currMenu == Menu.Group || currMenu == Menu.GroupEnd ||
                         currMenu == Menu.Unmodifiable || currMenu == Menu.Setup)
                {
                    modifyClicked = false;
                    currMenu = Menu.Main;
                    MainMenuShow();
                    SelectEvent(currEvent, true);
                }
                else
                {
                    InsertMenu();
                }

                modifyClicked = false;
            }

            // The graph highlight is skipped while a placeholder row is in the list or after a
            // cut.
            if (!Context.DataSet.Contains(Placeholder) && !fromCut)
                HighlightEventOnGraph();
        }

        /// <summary>
        /// Repeats scans until none is needed. Each scan pairs the first non-collapsed Group with
        /// the first GroupEnd by name and removes one unmatched marker. Nothing runs unless entry 0
        /// has MaxGroupNumber above 0. Because index 0 means "none found", a marker at index 0 is
        /// never removed.
        /// </summary>
        public void RemoveUnpairedGroups()
        {
            while (true)
            {
                var groupIndex = 0;
                var groupEndIndex = 0;
                var groupNumber = 0;
                var groupName = "";
                var groupEndName = "";
                var groupFound = false;
                var groupEndFound = false;

                if (Context.DataSet[0].MaxGroupNumber > 0)
                {
                    for (var j = 0; j < Context.DataSet.Count; j++)
                    {
                        if (Context.DataSet[j].Type == Data.Shape.Group && !groupFound)
                        {
                            // A collapsed Group is passed over completely, so its own GroupNumber
                            // is not rewritten.
                            if (Context.DataSet[j].Collapsed)
                                continue;

                            groupIndex = j;
                            groupNumber = Context.DataSet[j].GroupNumber;
                            groupName = Context.DataSet[j].GroupName;
                            groupFound = true;
                        }

                        if (Context.DataSet[j].Type == Data.Shape.GroupEnd && !groupEndFound)
                        {
                            groupEndIndex = j;
                            groupEndName = Context.DataSet[j].GroupName;
                            // Rows from a Group up to, but not including, its GroupEnd get that
                            // group's number. The GroupEnd row and rows outside any group get 0.
                            groupNumber = 0;
                            groupEndFound = true;
                        }

                        Context.DataSet[j].GroupNumber = groupNumber;

                        // A matching pair is reset so the scan looks for the next pair. A mismatch
                        // stops the scan: if the GroupEnd came first, only it is removed;
                        // otherwise only the Group is removed.
                        if (groupFound && groupEndFound && groupEndName == groupName)
                        {
                            groupIndex = 0;
                            groupEndIndex = 0;
                            groupName = "";
                            groupEndName = "";
                            groupFound = false;
                            groupEndFound = false;
                            groupNumber = 0;
                        }
                        else if (groupFound && groupEndFound)
                        {
                            if (groupEndIndex < groupIndex)
                            {
                                groupIndex = 0;
                                break;
                            }

                            groupEndIndex = 0;
                            break;
                        }
                    }
                }

                // A Group with no GroupEnd after it, or a lone GroupEnd, keeps its index and is
                // removed. For example, rows Group "A" at 1, Line at 2 and GroupEnd "B" at 3 first
                // remove the Group. The next scan then finds the lone GroupEnd, now at 2, and
                // removes it.
                if (groupIndex == 0 && groupEndIndex == 0)
                    break;

                if (groupIndex > 0)
                {
                    // Removing the Group first moves a later GroupEnd down by one row, hence the
                    // decrement.
                    Context.DataSet.RemoveAt(groupIndex);
                    if (groupEndIndex > groupIndex)
                        groupEndIndex--;
                }

                if (groupEndIndex > 0)
                    Context.DataSet.RemoveAt(groupEndIndex);
            }
        }

        /// <summary>
        /// Expands each collapsed Group from index 1 upward and returns the indices it expanded.
        /// The loop re-reads Count on every pass, so any rows added by an expansion are also
        /// scanned, and collapsed groups among them are expanded and recorded.
        /// </summary>
        private List<int> ExpandAllGroupsInMainDataSet()
        {
            var collapsedGroups = new List<int>();
            for (var i = 1; i < Context.DataSet.Count; i++)
            {
                if (Context.DataSet[i].Type == Data.Shape.Group && Context.DataSet[i].Collapsed)
                {
                    collapsedGroups.Add(i);
                    ExpandGroup(i);
                }
            }

            return collapsedGroups;
        }

        private void ResetCollapsedGroups(List<int> collapsedGroups)
        {
            // Collapsing runs from the highest index down, for example 10 before 3. Any rows that
            // collapsing removes then lie after the indices still waiting, which keeps those
            // indices valid.
            collapsedGroups.Sort();
            collapsedGroups.Reverse();
            for (var i = 0; i < collapsedGroups.Count; i++)
                CollapseGroup(collapsedGroups[i]);
        }

        /// <summary>
        /// Updates the current event's Start/End range from its UIDs, found in the fully expanded
        /// list, so the range follows rows that have moved. When a UID is not found (-1), the UID
        /// is taken from the stored event number instead. The end is then limited to the event just
        /// before this one; for example, event 12 with EndEvent 15 gets EndEvent 11 and a new
        /// EndUID.
        /// </summary>
        private void AdjustSubProgramEventRange()
        {
            var data = Context.DataSet[currEvent];
            var startEvent = HelperFunctions.GetEventNumberFromUID(HelperFunctions.ExpandAllGroups(Context.DataSet.ToList()), data.StartUID);
            var endEvent = HelperFunctions.GetEventNumberFromUID(HelperFunctions.ExpandAllGroups(Context.DataSet.ToList()), data.EndUID);

            if (startEvent != -1)
                data.StartEvent = startEvent;
            else
                data.StartUID = HelperFunctions.GetUIDFromEventNumber(Context.DataSet.ToList(), data.StartEvent);

            if (endEvent != -1)
                data.EndEvent = endEvent;
            else
                data.EndUID = HelperFunctions.GetUIDFromEventNumber(Context.DataSet.ToList(), data.EndEvent);

            if (data.EndEvent >= data.EventNumber)
            {
                data.EndEvent = data.EventNumber - 1;
                data.EndUID = HelperFunctions.GetUIDFromEventNumber(Context.DataSet.ToList(), data.EndEvent);
            }
        }

        #endregion

        #region Event Accept Functions

        /// <summary>
        /// Returns 0 after the accept for a known menu runs. For any other menu it calls
        /// EscapeButtonFunction(false) and returns 1. Keyboard focus moves to EscapeButton first,
        /// so focus leaves any text field before the accept runs.
        /// </summary>
        public int EventAcceptFunction()
        {
            Keyboard.Focus(EscapeButton);
            switch (currMenu)
            {
                case Menu.Arc:
                    ArcAcceptFunction();
                    break;
                case Menu.CircFrame:
                    CircAcceptFunction();
                    break;
                case Menu.Group:
                    GroupAcceptFunction();
                    break;
                case Menu.GroupEnd:
                    GroupEndAcceptFunction();
                    break;
                case Menu.Header:
                    HeaderAcceptFunction();
                    break;
                case Menu.Line:
                    LineAcceptFunction();
                    break;
                case Menu.Rapid:
                    RapidAcceptFunction();
                    break;
                case Menu.RecFrame:
                    RectAcceptFunction();
                    break;
                case Menu.Footer:
                    FooterAcceptFunction();
                    break;
                case Menu.Repeat:
                    RepeatAcceptFunction();
                    break;
                case Menu.Rotate:
                    RotateAcceptFunction();
                    break;
                case Menu.Mirror:
                    MirrorAcceptFunction();
                    break;
                case Menu.Nest:
                    NestAcceptFunction();
                    break;
                case Menu.Unmodifiable:
                    UnmodifiableAcceptFunction();
                    break;
                default:
                    EscapeButtonFunction(false);
                    return 1;
            }

            return 0;
        }

        /// <summary>
        /// Marks the data as modified and lets the rapid menu check its values. It then builds the
        /// rapid event from a snapshot of the data set at currEvent, passes its UID to the editor,
        /// stores it, and closes the menu.
        /// </summary>
        private void RapidAcceptFunction()
        {
            dataModified = true;
            rapidMenu.CheckValues();
            var data = AddData.AddRapidData(Context.DataSet.ToList(), currEvent, null);
            editor.UpdateUID(data.UID);
            StoreInDataSet(data);
            EscapeButtonFunction(false);
        }
        #endregion
    }
}
