/*
 * Drives the main window's soft-key bar: each menu method resets the screen, loads a form through
 * the navigator, then relabels the Escape and F1–F12 buttons and attaches click handlers with +=.
 * Handlers are never removed one by one; RestoreScreen calls Cleanse_Buttons, which strips every
 * handler listed in clickList from all thirteen buttons, so each menu resets before it wires keys.
 * Shared fields steer the flow: currMenu records the open menu for EscapeButtonFunction, currEvent
 * is the selected row, modifyClicked switches a form to editing an existing row, and checking
 * suppresses screen resets and key wiring. InsertMenu places the Placeholder row into
 * Context.DataSet and MainMenuShow removes it again.
 */
using netDxf;
using netDxf.Entities;
using PlasmaInterconStandalone.MessageBox;
using Svg2Xaml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Win32;
using System.Windows.Annotations.Storage;
using System.Windows.Ink;
using System.Windows.Documents;
using CncSkinning;
using System.Windows.Markup;
using NestingLibPort;
using Point = System.Windows.Point;

namespace PlasmaInterconStandalone
{
    public partial class MainWindow : Window
    {
        #region List of Buttons and Button Event Handlers
        /// <summary>
        /// Fills clickList with every handler that a menu may attach to a soft key. Cleanse_Buttons
        /// unsubscribes exactly these, so a handler attached to a key but missing here would
        /// survive a screen reset and fire alongside the next menu's handler. This must run before
        /// the first cleanse, since an empty list strips nothing.
        /// </summary>
        private void Populate_ClickList()
        {
            clickList.Add(new RoutedEventHandler(EscapeButton_Click));
            clickList.Add(new RoutedEventHandler(Line_Click));
            clickList.Add(new RoutedEventHandler(Arc_Click));
            clickList.Add(new RoutedEventHandler(Circle_Click));
            clickList.Add(new RoutedEventHandler(Rect_Click));
            clickList.Add(new RoutedEventHandler(Exit_Click));
            clickList.Add(new RoutedEventHandler(Empty_Click));
            clickList.Add(new RoutedEventHandler(Line_Accept_Click));
            clickList.Add(new RoutedEventHandler(Arc_Accept_Click));
            clickList.Add(new RoutedEventHandler(Circ_Accept_Click));
            clickList.Add(new RoutedEventHandler(Rect_Accept_Click));
            clickList.Add(new RoutedEventHandler(Save_As_Click));
            clickList.Add(new RoutedEventHandler(Load_Click));
            clickList.Add(new RoutedEventHandler(Insert_Click));
            clickList.Add(new RoutedEventHandler(File_Click));
            clickList.Add(new RoutedEventHandler(Setup_Click));
            clickList.Add(new RoutedEventHandler(Setup_Color_Accept_Click));
            clickList.Add(new RoutedEventHandler(Setup_Accept_Click));
            clickList.Add(new RoutedEventHandler(Modify_Click));
            clickList.Add(new RoutedEventHandler(New_Click));
            clickList.Add(new RoutedEventHandler(New_Accept_Click));
            clickList.Add(new RoutedEventHandler(Header_Click));
            clickList.Add(new RoutedEventHandler(Header_Accept_Click));
            clickList.Add(new RoutedEventHandler(Rapid_Click));
            clickList.Add(new RoutedEventHandler(Rapid_Accept_Click));
            clickList.Add(new RoutedEventHandler(EndProg_Click));
            clickList.Add(new RoutedEventHandler(PrefSetup_Click));
            clickList.Add(new RoutedEventHandler(Cut_Click));
            clickList.Add(new RoutedEventHandler(Copy_Click));
            clickList.Add(new RoutedEventHandler(Paste_Click));
            clickList.Add(new RoutedEventHandler(Post_Click));
            clickList.Add(new RoutedEventHandler(Post_Click));
            clickList.Add(new RoutedEventHandler(Group_Click));
            clickList.Add(new RoutedEventHandler(Group_Accept_Click));
            clickList.Add(new RoutedEventHandler(GroupEnd_Accept_Click));
            clickList.Add(new RoutedEventHandler(DXF_Click));
            clickList.Add(new RoutedEventHandler(Repeat_Click));
            clickList.Add(new RoutedEventHandler(Repeat_Accept_Click));
            clickList.Add(new RoutedEventHandler(Rotate_Click));
            clickList.Add(new RoutedEventHandler(Rotate_Accept_Click));
            clickList.Add(new RoutedEventHandler(Mirror_Click));
            clickList.Add(new RoutedEventHandler(Mirror_Accept_Click));
            clickList.Add(new RoutedEventHandler(Check_For_Updates_Click));
            clickList.Add(new RoutedEventHandler(Tech_Support_Forum_Click));
            clickList.Add(new RoutedEventHandler(DXF_Export_Click));
            clickList.Add(new RoutedEventHandler(Footer_Accept_Click));
            clickList.Add(new RoutedEventHandler(Teach_Mode_Click));
            clickList.Add(new RoutedEventHandler(Graph_Click));
            clickList.Add(new RoutedEventHandler(Help_Click));
            clickList.Add(new RoutedEventHandler(Math_Help_Click));
            clickList.Add(new RoutedEventHandler(Copy_Right_Click));
            clickList.Add(new RoutedEventHandler(Copy_Left_Click));
            clickList.Add(new RoutedEventHandler(Hide_Math_Click));
            clickList.Add(new RoutedEventHandler(Next_Solution_Click));
            clickList.Add(new RoutedEventHandler(Prev_Solution_Click));
            clickList.Add(new RoutedEventHandler(Clear_All_Click));
            clickList.Add(new RoutedEventHandler(Next_Solver_Click));
            clickList.Add(new RoutedEventHandler(Prev_Solver_Click));
            clickList.Add(new RoutedEventHandler(SVG_Click));
            clickList.Add(new RoutedEventHandler(Nest_Click));
            clickList.Add(new RoutedEventHandler(Nest_Accept_Click));
            clickList.Add(new RoutedEventHandler(Load_Preset_One_Click));
            clickList.Add(new RoutedEventHandler(Load_Preset_Two_Click));
            clickList.Add(new RoutedEventHandler(Save_Preset_One_Click));
            clickList.Add(new RoutedEventHandler(Save_Preset_Two_Click));
            clickList.Add(new RoutedEventHandler(Restore_Default_Settings_Click));
            clickList.Add(new RoutedEventHandler(AbsInc_Click));
            clickList.Add(new RoutedEventHandler(Print_Event_List_Click));
            clickList.Add(new RoutedEventHandler(Print_Graph_Click));
            clickList.Add(new RoutedEventHandler(Print_All_Click));
            clickList.Add(new RoutedEventHandler(Unmodifiable_Accept_Click));
            clickList.Add(new RoutedEventHandler(MH_Graphic_On_Off_Click));
            clickList.Add(new RoutedEventHandler(Move_Start_Forward_Click));
            clickList.Add(new RoutedEventHandler(Move_Start_Backward_Click));
            clickList.Add(new RoutedEventHandler(DXF_SVG_Preferences_Click));
            clickList.Add(new RoutedEventHandler(DXF_SVG_Preferences_Accept_Click));
            clickList.Add(new RoutedEventHandler(Group_Apply_Presets_Click));
        }

        /// <summary>
        /// For each listed handler, -= removes one subscription from each of the thirteen buttons,
        /// and removing a handler that is not attached does nothing. Because each pass removes at
        /// most one copy, a handler attached twice to the same button between cleanses still has
        /// one copy attached after this runs.
        /// </summary>
        private void Cleanse_Buttons()
        {
            // This is the primary cleaning function that makes sure no button is accidentally overwritten.

            for (int i = 0; i < clickList.Count; i++)
            {
                EscapeButton.Click -= clickList[i];
                f1Button.Click -= clickList[i];
                f2Button.Click -= clickList[i];
                f3Button.Click -= clickList[i];
                f4Button.Click -= clickList[i];
                f5Button.Click -= clickList[i];
                f6Button.Click -= clickList[i];
                f7Button.Click -= clickList[i];
                f8Button.Click -= clickList[i];
                f9Button.Click -= clickList[i];
                f10Button.Click -= clickList[i];
                f11Button.Click -= clickList[i];
                f12Button.Click -= clickList[i];
            }
        }

        /// <summary>
        /// The cast chain requires every soft key to sit in a Viewbox inside a Border, and any
        /// other parent makes the cast throw. Hidden rather than Collapsed keeps the slot's layout
        /// space, so the remaining keys stay in their fixed positions.
        /// </summary>
        private void HideButton(Button button)
        {
            // Hides the button (parent first, then sets the button's visibility to hidden)
            ((Border)((Viewbox)button.Parent).Parent).Visibility = Visibility.Hidden;
            button.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Uses the same Viewbox-in-Border layout as HideButton. Both the Border and the button
        /// must be made visible, because a visible button inside a hidden Border still does not
        /// show.
        /// </summary>
        private void ShowButton(Button button)
        {
            // Shows the button (parent first, then sets the button's visibility to visible)
            ((Border)((Viewbox)button.Parent).Parent).Visibility = Visibility.Visible;
            button.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Runs on every RestoreScreen, so each menu starts with all thirteen keys visible and
        /// hides only the ones it does not use.
        /// </summary>
        private void ShowAllButtons()
        {
            // Primary function to show all buttons.
            ShowButton(EscapeButton);
            ShowButton(f1Button);
            ShowButton(f2Button);
            ShowButton(f3Button);
            ShowButton(f4Button);
            ShowButton(f5Button);
            ShowButton(f6Button);
            ShowButton(f7Button);
            ShowButton(f8Button);
            ShowButton(f9Button);
            ShowButton(f10Button);
            ShowButton(f11Button);
            ShowButton(f12Button);
        }

        /// <summary>
        /// While checking is set the whole reset is skipped, so the current keys and views stay in
        /// place during a check pass; menu methods still load their forms then. Cleanse_Buttons
        /// must run before any menu attaches new handlers. The .25 left and top border is the
        /// default; setup-style screens change it to 0 on the left after this call. The event list
        /// is made visible again here, so screens that hide it must do so afterwards.
        /// </summary>
        private void RestoreScreen()
        {
            // This function cleanses all buttons and shows all buttons
            // and resets the screen.
            if (checking)
                return;

            Cleanse_Buttons();
            ShowAllButtons();
            RightColBord.BorderThickness = new Thickness(.25, .25, 0, 0);
            navigator.CloseRightView();
            navigator.CloseLeftView();

            // Unused editor items are discarded on every reset, not only on Back, so any menu
            // switch passes through this cleanup.
            editor.RemoveUnusedItems();

            CloseTeachMode();
            Help.CloseHelp();
            CloseMathHelp(true);
            navigator.CloseSelectedViewModel();
            EventList.SetVisibility(Visibility.Visible);
        }

        /// <summary>
        /// With fromBack true and a sub menu other than Main open, only that sub menu is handled
        /// and the main screen is left untouched: Math Help closes, and any other sub menu state
        /// opens Math Help. Otherwise the screen is reset and the next menu is chosen from
        /// currMenu. Editing menus return to InsertMenu on Back or run CheckAllMath otherwise, New
        /// returns to the File menu, and every other menu, including Header, Footer, Setup, File
        /// and Insert, returns to the main menu.
        /// </summary>
        private void EscapeButtonFunction(bool fromBack)
        {
            // EscapeButtonFunction makes each Menu it's own menu and when fromBack = true
            // acts accordingly.

            if (fromBack && subMenu != Menu.Main)
            {
                if (subMenu == Menu.MathHelp)
                {
                    CloseMathHelp(false);

                    // After leaving Math Help with helpMode on, Help.HelpFunction runs again for
                    // the screen that remains.
                    if (helpMode)
                    {
                        Help.HelpFunction();
                    }
                }
                else
                {
                    MathHelpMenu();
                }

                return;
            }
            // Always wipe the button panel because anywhere we need buttons we will instantiate accordingly
            RestoreScreen();

            // A graph redraw happens only on a Back press; other escape paths leave the graph as
            // it is.
            if (redrawGraph && fromBack)
            {
                DisplayCommands();
            }

            // Backing out of an edit begun with modifyClicked set goes straight to the main menu
            // rather than to the Insert menu.
            if (fromBack && modifyClicked)
            {
                currMenu = Menu.Main;
                MainMenuShow();
            }
            else if (currMenu == Menu.Line || currMenu == Menu.Arc || currMenu == Menu.CircFrame ||
                currMenu == Menu.RecFrame || currMenu == Menu.Rapid || currMenu == Menu.Group || currMenu == Menu.GroupEnd ||
                currMenu == Menu.Repeat || currMenu == Menu.Rotate || currMenu == Menu.Mirror || currMenu == Menu.Nest || currMenu == Menu.Unmodifiable)
            {
                // Back from an editing menu discards unused items, renumbers the list and reopens
                // the Insert menu so another instruction can be chosen.
                if (fromBack)
                {
                    editor.RemoveUnusedItems();
                    InstructionNumberRecount();

                    InsertMenu();
                }
                else if (!checking)
                {
                    // A non-Back escape from an editing menu hands control to CheckAllMath and
                    // returns early, so modifyClicked is not cleared on this path. While checking
                    // is already set, this branch is skipped and control falls through to clearing
                    // modifyClicked.
                    CheckAllMath(false, false);
                    return;
                }
            }
            else if (currMenu == Menu.New)
            {
                FileMenu();
            }
            else
            {
                currMenu = Menu.Main;
                MainMenuShow();
            }

            // Every path that reaches here ends modify mode, so the next drawing form opened from
            // the Insert menu is treated as a new instruction.
            modifyClicked = false;
        }

        /// <summary>
        /// Opens the Rapid form. A null or empty FileName shows a message and returns before any
        /// state changes. CheckLimitations is consulted only when not modifying, and a false result
        /// also aborts before any state changes, so editing an existing row skips that check.
        /// currMenu is set before RestoreScreen, so EscapeButtonFunction sees Rapid as the active
        /// editing menu.
        /// </summary>
        private void RapidMenu()
        {
            if (string.IsNullOrEmpty(context.FileName))
            {
                new PlasmaInterconStandalone.MessageBox.RYOMessageBox("Please Create or Load a File", PlasmaInterconStandalone.MessageBox.RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                return;
            }

            CheckLicenseType();
            if (!modifyClicked && !CheckLimitations()) return;

            currMenu = Menu.Rapid;

            RestoreScreen();
            if (modifyClicked)
            {
                // The three-argument overload is used only in modify mode, with currEvent pointing
                // at the row being edited; the Placeholder label is left alone.
                rapidMenu = navigator.LoadRapidMenuViewModel(Context.DataSet.ToList(), currEvent, modifyClicked);
            }
            else
            {
                // For a new instruction the list is renumbered and the Placeholder row is labelled
                // with the type being added.
                rapidMenu = navigator.LoadRapidMenuViewModel(Context.DataSet.ToList(), currEvent);
                InstructionNumberRecount();
                Placeholder.Text = "Rapid";
            }
            // The focus message goes out once the menu's view has been built and loaded.
            Dispatcher.BeginInvoke(new Action(SetFocusOnFirstElement), DispatcherPriority.Input);

            // During a check pass the form is loaded but no keys are rewired, matching
            // RestoreScreen, which also left the current keys in place. Unlike the Line, Arc,
            // Circle and Rect forms, this one does not call Help.HelpFunction.
            if (!checking)
            {
                SetButtonsForRapidMenu();
            }
        }

        /// <summary>
        /// Follows the same flow as RapidMenu for a Line instruction, with one addition: when
        /// helpMode is on outside a check pass, Help.HelpFunction runs after the keys are wired.
        /// </summary>
        private void LineMenu()
        {
            if (string.IsNullOrEmpty(context.FileName))
            {
                new PlasmaInterconStandalone.MessageBox.RYOMessageBox("Please Create or Load a File", PlasmaInterconStandalone.MessageBox.RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                return;
            }

            CheckLicenseType();
            if (!modifyClicked && !CheckLimitations()) return;

            currMenu = Menu.Line;

            RestoreScreen();
            if (modifyClicked)
            {
                lineMenu = navigator.LoadLineMenuViewModel(Context.DataSet.ToList(), currEvent, modifyClicked);
            }
            else
            {
                lineMenu = navigator.LoadLineMenuViewModel(Context.DataSet.ToList(), currEvent);
                InstructionNumberRecount();
                Placeholder.Text = "Line";
            }
            // The focus message goes out once the menu's view has been built and loaded.
            Dispatcher.BeginInvoke(new Action(SetFocusOnFirstElement), DispatcherPriority.Input);

            if (!checking)
            {
                SetButtonsForLineMenu();
            }

            if (helpMode && !checking)
            {
                Help.HelpFunction();
            }
        }

        /// <summary>
        /// Follows the same flow as LineMenu for an Arc: file check, CheckLimitations only when
        /// inserting, then a modify or new load, key wiring outside a check pass, and help when
        /// helpMode is on.
        /// </summary>
        private void ArcMenu()
        {
            if (string.IsNullOrEmpty(context.FileName))
            {
                new PlasmaInterconStandalone.MessageBox.RYOMessageBox("Please Create or Load a File", PlasmaInterconStandalone.MessageBox.RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                return;
            }

            CheckLicenseType();
            if (!modifyClicked && !CheckLimitations()) return;

            currMenu = Menu.Arc;

            RestoreScreen();
            if (modifyClicked)
            {
                arcMenu = navigator.LoadArcMenuViewModel(Context.DataSet.ToList(), currEvent, modifyClicked);
            }
            else
            {
                arcMenu = navigator.LoadArcMenuViewModel(Context.DataSet.ToList(), currEvent);
                InstructionNumberRecount();
                Placeholder.Text = "Arc";
            }
            // The focus message goes out once the menu's view has been built and loaded.
            Dispatcher.BeginInvoke(new Action(SetFocusOnFirstElement), DispatcherPriority.Input);

            if (!checking)
            {
                SetButtonsForArcMenu();
            }

            if (helpMode && !checking)
            {
                Help.HelpFunction();
            }
        }

        /// <summary>
        /// Follows the same flow as LineMenu, using Menu.CircFrame, which EscapeButtonFunction
        /// lists among the editing menus, so Back returns to the Insert menu.
        /// </summary>
        private void CircleMenu()
        {
            if (string.IsNullOrEmpty(context.FileName))
            {
                new PlasmaInterconStandalone.MessageBox.RYOMessageBox("Please Create or Load a File", PlasmaInterconStandalone.MessageBox.RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                return;
            }

            CheckLicenseType();
            if (!modifyClicked && !CheckLimitations()) return;

            currMenu = Menu.CircFrame;

            RestoreScreen();
            if (modifyClicked)
            {
                circMenu = navigator.LoadCircFrameViewModel(Context.DataSet.ToList(), currEvent, modifyClicked);
            }
            else
            {
                circMenu = navigator.LoadCircFrameViewModel(Context.DataSet.ToList(), currEvent);
                InstructionNumberRecount();
                Placeholder.Text = "Circular Frame";
            }
            // The focus message goes out once the menu's view has been built and loaded.
            Dispatcher.BeginInvoke(new Action(SetFocusOnFirstElement), DispatcherPriority.Input);

            if (!checking)
            {
                SetButtonsForCircFrameMenu();
            }

            if (helpMode && !checking)
            {
                Help.HelpFunction();
            }
        }

        /// <summary>
        /// Follows the same flow as LineMenu for a rectangle, using Menu.RecFrame and labelling the
        /// Placeholder "Rect. Frame" when inserting.
        /// </summary>
        private void RectMenu()
        {
            if (string.IsNullOrEmpty(context.FileName))
            {
                new PlasmaInterconStandalone.MessageBox.RYOMessageBox("Please Create or Load a File", PlasmaInterconStandalone.MessageBox.RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                return;
            }

            CheckLicenseType();
            if (!modifyClicked && !CheckLimitations()) return;

            currMenu = Menu.RecFrame;

            RestoreScreen();
            if (modifyClicked)
            {
                recMenu = navigator.LoadRecFrameViewModel(Context.DataSet.ToList(), currEvent, modifyClicked);
            }
            else
            {
                recMenu = navigator.LoadRecFrameViewModel(Context.DataSet.ToList(), currEvent);
                InstructionNumberRecount();
                Placeholder.Text = "Rect. Frame";
            }
            // The focus message goes out once the menu's view has been built and loaded.
            Dispatcher.BeginInvoke(new Action(SetFocusOnFirstElement), DispatcherPriority.Input);

            if (!checking)
            {
                SetButtonsForRectFrameMenu();
            }

            if (helpMode && !checking)
            {
                Help.HelpFunction();
            }
        }

        /// <summary>
        /// Shows the insertion keys and positions the Placeholder row in Context.DataSet. Unlike
        /// the drawing forms, no CheckLicenseType or CheckLimitations call is made here. The last
        /// DataSet row is recoloured, so the list must not be empty at this point, because index
        /// Count - 1 of an empty list throws.
        /// </summary>
        private void InsertMenu()
        {
            if (string.IsNullOrEmpty(context.FileName))
            {
                new PlasmaInterconStandalone.MessageBox.RYOMessageBox("Please Create or Load a File", PlasmaInterconStandalone.MessageBox.RYOMessageBox.MessageBoxType.Generic).ShowDialog();
                return;
            }

            currMenu = Menu.Insert;

            RestoreScreen();

            navigator.LoadInsertMenu();
            UnselectAllEvents();
            // The selected index is copied into current, and the Placeholder is placed relative to
            // it.
            int current = currEvent;

            Placeholder.Text = "";
            
            Placeholder.FontColor = context.centroidBlueColor;
            Placeholder.BackgroundColor = context.Highlight;

            // The last row gets white on blue while the Placeholder gets blue on the highlight
            // colour.
            Context.DataSet[Context.DataSet.Count - 1].FontColor = context.centroidWhiteColor;
            Context.DataSet[Context.DataSet.Count - 1].BackgroundColor = context.centroidBlueColor;

            // The Placeholder is inserted only once. If an earlier visit already put it in the
            // list, only the numbering is refreshed.
            if (!Context.DataSet.Contains(Placeholder))
            {
                // The Header is special and lets us insert right below it instead of having a situateion
                // where if the HEader isn't inserted and you insert at the first instruction it inserts before
                // the Header.
                if (current == 0 || insertingFromHeader)
                {
                    // Example: with currEvent 0, the Placeholder goes to index 1, just below the
                    // Header. insertingFromHeader then stays set until MainMenuShow clears it.
                    Context.DataSet.Insert(current + 1, Placeholder);
                    insertingFromHeader = true;
                }
                else
                {
                    // Otherwise the Placeholder takes the selected row's index and pushes that row
                    // down. With currEvent 4, the Placeholder becomes row 4 and the former row 4
                    // becomes row 5.
                    Context.DataSet.Insert(current, Placeholder);
                }

                InstructionNumberRecount();
            }
            else
            {
                InstructionNumberRecount();
            }

            
            // Back from the Insert menu ends in EscapeButtonFunction's final branch, which opens
            // the main menu.
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;

            f1ButtonContent.Text = "Rapid";
            f1Button.Click += Rapid_Click;

            f2ButtonContent.Text = "Line";
            f2Button.Click += Line_Click;

            f3ButtonContent.Text = "Arc";
            f3Button.Click += Arc_Click;

            f4ButtonContent.Text = "Circle";
            f4Button.Click += Circle_Click;

            f5ButtonContent.Text = "Rect.";
            f5Button.Click += Rect_Click;

            f6ButtonContent.Text = "Repeat";
            f6Button.Click += Repeat_Click;

            f7ButtonContent.Text = "Mirror";
            f7Button.Click += Mirror_Click;

            f8ButtonContent.Text = "Rotate";
            f8Button.Click += Rotate_Click;

            f9ButtonContent.Text = "Nest";
            f9Button.Click += Nest_Click;

            f10ButtonContent.Text = "DXF";
            f10Button.Click += DXF_Click;

            f11ButtonContent.Text = "SVG";
            f11Button.Click += SVG_Click;

            f12ButtonContent.Text = "POST";
            f12Button.Click += Post_Click;

            // Scrolls assuming 30 units per row, so currEvent 10 scrolls to offset 300. The offset
            // comes from currEvent, not from the Placeholder's index.
            EventList.ScrollToVerticalOffset(currEvent * 30);
        }

        /// <summary>
        /// A currEvent of -1 means no row is selected, and nothing happens. modifyClicked is set
        /// before the switch, so each drawing form takes its modify path: it skips
        /// CheckLimitations, loads the row at currEvent and does not relabel the Placeholder.
        /// </summary>
        private void ModifyFunction()
        {
            // Master modify funciton that moves a user to the right menu depending
            // on what type of instruction they're modifying.

            if (currEvent != -1)
            {
                modifyClicked = true;

                // The Header, EndProg, GroupEnd and similar forms do not read modifyClicked here;
                // for them the flag only decides that Back leads to the main menu.
                switch (Context.DataSet[currEvent].Type)
                {
                    // Placeholder and Bezier rows open no menu, so the flag is cleared again.
                    case Data.Shape.Placeholder:
                        modifyClicked = false;
                        break;
                    case Data.Shape.Line:
                        LineMenu();
                        break;
                    case Data.Shape.Arc:
                        ArcMenu();
                        break;
                    case Data.Shape.Circ:
                        CircleMenu();
                        break;
                    case Data.Shape.Rect:
                        RectMenu();
                        break;
                    case Data.Shape.Header:
                        HeaderMenu();
                        break;
                    case Data.Shape.Rapid:
                        RapidMenu();
                        break;
                    case Data.Shape.EndProg:
                        EndProgMenu();
                        break;
                    case Data.Shape.Group:
                        GroupMenu();
                        break;
                    case Data.Shape.GroupEnd:
                        GroupEndMenu();
                        break;
                    case Data.Shape.Repeat:
                        RepeatMenu();
                        break;
                    case Data.Shape.Rotate:
                        RotateMenu();
                        break;
                    case Data.Shape.Mirror:
                        MirrorMenu();
                        break;
                    case Data.Shape.Nest:
                        NestMenu();
                        break;
                    case Data.Shape.Unmodifiable:
                        UnmodifiableMenu();
                        break;
                    case Data.Shape.Bezier:
                        modifyClicked = false;
                        break;
                }

            }
        }

        /// <summary>
        /// No file check is made, so this menu is reachable before any file exists. F3 and F4 both
        /// call Save_As_Click.
        /// </summary>
        private void FileMenu()
        {
            currMenu = Menu.File;

            RestoreScreen();

            //Escape Button
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;

            f1ButtonContent.Text = "New";
            f1Button.Click += New_Click;

            f2ButtonContent.Text = "Load";
            f2Button.Click += Load_Click;

            f3ButtonContent.Text = "Save";
            f3Button.Click += Save_As_Click;

            f4ButtonContent.Text = "Save As";
            f4Button.Click += Save_As_Click;

            f5ButtonContent.Text = "Export DXF";
            f5Button.Click += DXF_Export_Click;

            // F6 to F12 are hidden here; the next RestoreScreen makes them visible again.
            HideButton(f6Button);
            HideButton(f7Button);
            HideButton(f8Button);
            HideButton(f9Button);
            HideButton(f10Button);
            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// RestoreScreen must run first, because it makes the event list visible and restores the
        /// default border. This screen then hides the list and zeroes the left border. currMenu is
        /// Setup, which Back treats as a return to the main menu. F10 accepts through
        /// Setup_Color_Accept_Click.
        /// </summary>
        private void SetupMenu()
        {
            RestoreScreen();
            EventList.SetVisibility(Visibility.Hidden);
            RightColBord.BorderThickness = new Thickness(0, .25, 0, 0);

            navigator.LoadSetupViewModel();

            currMenu = Menu.Setup;

            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;

            f1ButtonContent.Text = "Restore Defaults";
            f1Button.Click += Restore_Default_Settings_Click;

            f2ButtonContent.Text = "Load Preset 1";
            f2Button.Click += Load_Preset_One_Click;

            f3ButtonContent.Text = "Load Preset 2";
            f3Button.Click += Load_Preset_Two_Click;

            f4ButtonContent.Text = "Save Preset 1";
            f4Button.Click += Save_Preset_One_Click;

            f5ButtonContent.Text = "Save Preset 2";
            f5Button.Click += Save_Preset_Two_Click;

            HideButton(f6Button);
            HideButton(f7Button);
            HideButton(f8Button);
            HideButton(f9Button);

            f10ButtonContent.Text = "Accept";
            f10Button.Click += Setup_Color_Accept_Click;

            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// Same layout, presets and defaults keys as SetupMenu, but it loads the preference form
        /// and accepts through Setup_Accept_Click. It also sets currMenu to Setup, so all three
        /// setup screens share the same Back behaviour. The main menu's Setup key is wired to
        /// PrefSetup_Click.
        /// </summary>
        private void PrefSetupMenu()
        {
            RestoreScreen();
            EventList.SetVisibility(Visibility.Hidden);
            RightColBord.BorderThickness = new Thickness(0, .25, 0, 0);

            navigator.LoadPrefSetupViewModel();

            currMenu = Menu.Setup;

            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;

            f1ButtonContent.Text = "Restore Defaults";
            f1Button.Click += Restore_Default_Settings_Click;

            f2ButtonContent.Text = "Load Preset 1";
            f2Button.Click += Load_Preset_One_Click;

            f3ButtonContent.Text = "Load Preset 2";
            f3Button.Click += Load_Preset_Two_Click;

            f4ButtonContent.Text = "Save Preset 1";
            f4Button.Click += Save_Preset_One_Click;

            f5ButtonContent.Text = "Save Preset 2";
            f5Button.Click += Save_Preset_Two_Click;

            HideButton(f6Button);
            HideButton(f7Button);
            HideButton(f8Button);
            HideButton(f9Button);

            f10ButtonContent.Text = "Accept";
            f10Button.Click += Setup_Accept_Click;

            HideButton(f11Button);
            HideButton(f12Button);
        }
        /// <summary>
        /// Only the loaded form and the F10 handler differ from the other two setup screens; F1 to
        /// F5 use the same preset and defaults handlers.
        /// </summary>
        private void DXFSVGSetupMenu()
        {
            RestoreScreen();
            EventList.SetVisibility(Visibility.Hidden);
            RightColBord.BorderThickness = new Thickness(0, .25, 0, 0);

            navigator.LoadDXFSVGPreferencesViewModel();

            currMenu = Menu.Setup;

            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;

            f1ButtonContent.Text = "Restore Defaults";
            f1Button.Click += Restore_Default_Settings_Click;

            f2ButtonContent.Text = "Load Preset 1";
            f2Button.Click += Load_Preset_One_Click;

            f3ButtonContent.Text = "Load Preset 2";
            f3Button.Click += Load_Preset_Two_Click;

            f4ButtonContent.Text = "Save Preset 1";
            f4Button.Click += Save_Preset_One_Click;

            f5ButtonContent.Text = "Save Preset 2";
            f5Button.Click += Save_Preset_Two_Click;

            HideButton(f6Button);
            HideButton(f7Button);
            HideButton(f8Button);
            HideButton(f9Button);

            f10ButtonContent.Text = "Accept";
            f10Button.Click += DXF_SVG_Preferences_Accept_Click;

            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// Leaves insert mode. The Placeholder row is removed, which does nothing if it is absent,
        /// and the list is renumbered before the selection is restored. insertingFromHeader is
        /// reset unless devInsertingFromHeader is set. Escape is hidden on this top-level screen,
        /// and F11 and F12 are unused.
        /// </summary>
        private void MainMenuShow()
        {
            Context.DataSet.Remove(Placeholder);
            InstructionNumberRecount(); // Recounts total instruction numbers to refresh

            // When SelectEvent returns a nonzero result for currEvent, the selection falls back to
            // the last row of the renumbered list.
            if (SelectEvent(currEvent, true) != 0)
            {
                currEvent = Context.DataSet.Count - 1;
                UnselectAllEvents();
                SelectEvent(currEvent, true);
            }

            RestoreScreen();

            if (!devInsertingFromHeader)
                insertingFromHeader = false;

            HideButton(EscapeButton);

            f1ButtonContent.Text = "File";
            f1Button.Click += File_Click;

            f2ButtonContent.Text = "Modify";
            f2Button.Click += Modify_Click;

            f3ButtonContent.Text = "Insert";
            f3Button.Click += Insert_Click;

            f4ButtonContent.Text = "Cut";
            f4Button.Click += Cut_Click;

            // The Paste label shows how many entries the clipboard holds; three entries give
            // "Paste 3", and an empty clipboard shows plain "Paste".
            if (clipboard.Count > 0)
            {
                f5ButtonContent.Text = String.Format("Paste {0}", clipboard.Count);
            }
            else
            {
                f5ButtonContent.Text = "Paste";
            }
            f5Button.Click += Paste_Click;

            f6ButtonContent.Text = "Copy";
            f6Button.Click += Copy_Click;

            f7ButtonContent.Text = "Group";
            f7Button.Click += Group_Click;

            f8ButtonContent.Text = "Graph";
            f8Button.Click += Graph_Click;

            f9ButtonContent.Text = "Setup";
            f9Button.Click += PrefSetup_Click;

            f10ButtonContent.Text = "POST";
            f10Button.Click += Post_Click;

            HideButton(f11Button);
            HideButton(f12Button);

        }

        /// <summary>
        /// The New-file form offers only Back and Accept. currMenu New makes EscapeButtonFunction
        /// return to the File menu rather than the main menu. F10 is shown explicitly in addition
        /// to the reset.
        /// </summary>
        private void NewMenu()
        {
            currMenu = Menu.New;

            RestoreScreen();

            newMenu = navigator.LoadNewMenuViewModel();

            EventList.SetVisibility(Visibility.Hidden);
            RightColBord.BorderThickness = new Thickness(0, .25, 0, 0);
            EscapeButtonContent.Text = "Back";
            EscapeButton.Click += EscapeButton_Click;

            HideButton(f1Button);
            HideButton(f2Button);
            HideButton(f3Button);
            HideButton(f4Button);
            HideButton(f5Button);
            HideButton(f6Button);
            HideButton(f7Button);
            HideButton(f8Button);
            HideButton(f9Button);

            ShowButton(f10Button);
            f10ButtonContent.Text = "Accept";
            f10Button.Click += New_Accept_Click;

            HideButton(f11Button);
            HideButton(f12Button);
        }

        /// <summary>
        /// currEvent is forced to 0 before the form loads, and the form receives the whole list.
        /// Menu.Header is not in EscapeButtonFunction's editing list, so Back goes to the main
        /// menu. During a check pass the form loads but no keys are wired.
        /// </summary>
        private void HeaderMenu()
        {
            currEvent = 0;
            currMenu = Menu.Header;

            RestoreScreen();

            headerMenu = navigator.LoadHeaderMenuViewModel(Context.DataSet.ToList());

            if (!checking)
            {
                EscapeButtonContent.Text = "Back";
                EscapeButton.Click += EscapeButton_Click;

                HideButton(f1Button);
                HideButton(f2Button);
                HideButton(f3Button);
                HideButton(f4Button);
                HideButton(f5Button);
                HideButton(f6Button);
                HideButton(f7Button);
                HideButton(f8Button);
                HideButton(f9Button);

                f10ButtonContent.Text = "Accept";
                f10Button.Click += Header_Accept_Click;

                HideButton(f11Button);
                HideButton(f12Button);
            }
        }

        /// <summary>
        /// This form uses Menu.Footer, which is not in EscapeButtonFunction's editing list, so Back
        /// goes to the main menu. The form is loaded for currEvent, and keys are wired only outside
        /// a check pass.
        /// </summary>
        private void EndProgMenu()
        {
            currMenu = Menu.Footer;

            RestoreScreen();

            navigator.LoadEndProgViewModel(Context.DataSet.ToList(), currEvent);

            if (!checking)
            {
                EscapeButtonContent.Text = "Back";
                EscapeButton.Click += EscapeButton_Click;

                HideButton(f1Button);
                HideButton(f2Button);
                HideButton(f3Button);
                HideButton(f4Button);
                HideButton(f5Button);
                HideButton(f6Button);
                HideButton(f7Button);
                HideButton(f8Button);
                HideButton(f9Button);

                f10ButtonContent.Text = "Accept";
                f10Button.Click += Footer_Accept_Click;

                HideButton(f11Button);
                HideButton(f12Button);
            }
        }

        /// <summary>
        /// Menu.GroupEnd is in the editing list, so Back returns to the Insert menu and a non-Back
        /// escape starts CheckAllMath, as with the drawing forms. Unlike those forms, it has no
        /// file check, no CheckLimitations call and no Placeholder label.
        /// </summary>
        private void GroupEndMenu()
        {
            currMenu = Menu.GroupEnd;

            RestoreScreen();

            navigator.LoadGroupEndViewModel(Context.DataSet.ToList(), currEvent);

            if (!checking)
            {
                EscapeButtonContent.Text = "Back";
                EscapeButton.Click += EscapeButton_Click;

                HideButton(f1Button);
                HideButton(f2Button);
                HideButton(f3Button);
                HideButton(f4Button);
                HideButton(f5Button);
                HideButton(f6Button);
                HideButton(f7Button);
                HideButton(f8Button);
                HideButton(f9Button);

                f10ButtonContent.Text = "Accept";
                f10Button.Click += GroupEnd_Accept_Click;

                HideButton(f11Button);
                HideButton(f12Button);
            }
        }

        #endregion

    }
}
