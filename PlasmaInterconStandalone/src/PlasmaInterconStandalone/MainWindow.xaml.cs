/*
 * Routes the main window's keyboard input: the preview key handler picks one branch per key and
 * either forwards it to a helper, clicks one of the F1 to F12 buttons through its Click event,
 * zooms the graph, or runs cut, copy, paste, save, undo and redo. The arrow, Tab and Enter helpers
 * work in two modes, chosen by the context's side-menu view models. With a menu open they move
 * focus among its fields, wrapping between the elements whose Uid is FirstTab and LastTab inside
 * the nearest Grid. With none open they step the shared currEvent index through DataSet with
 * wrap-around, reselect that event, scroll to it and highlight it on the graph. In teach mode the
 * X, Y, Z and A keys copy the teach window's current values into the last focused field, or into a
 * field fixed by the current menu.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PlasmaInterconStandalone.ViewModel;
using PlasmaInterconStandalone.Commands;
using PlasmaInterconStandalone.TeachWindow;
using PlasmaInterconStandalone.MoveOriginWindow;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private int totalNumOfEvents;
        public bool free_license;
        public bool pro_license;
        public bool ultimate_license;
        public bool centroid_keylok;
        private Point mousePositionGraph;
        /// <summary>
        /// Its RightSelectedViewModel and SelectedViewModel are tested by the key handlers: when
        /// either is set, Enter and the arrow keys move focus between menu fields instead of moving
        /// through the event list.
        /// </summary>
        internal MainViewModel context;
        internal static MainWindow mainWindow;
        internal static Navigator navigator;
        internal static UndoRedo editor;
        internal Grapher grapher;

        /// <summary>
        /// Compared against Menu values to gate keys: zoom, cut and Enter behave differently under
        /// New and Setup, and in plasma mode the teach X and Y keys pick their target field from
        /// it.
        /// </summary>
        public Menu currMenu;

        // use to track selected actionsList ids in outlined dataGrid && remembering rapid and line menu orders
        private readonly SortedSet<int> selectedData;

        private readonly List<RoutedEventHandler> clickList;
        /// <summary>
        /// While true, Delete, Ctrl+X, Ctrl+C and Ctrl+V are ignored by the key handler; being
        /// static, it is shared by every MainWindow instance.
        /// </summary>
        public static bool modifyClicked;

        private bool newClicked;
        private bool dataModified;

        private bool lastLoaded; // a way to check to see if a X_loadLastX or X_load function has been caused before these duplicate placeholders actionsList have been made
        private bool isMousePanning;  // set true in the graph image onmouse left button up to prevent that from adding an event
        public bool checkFailed; // if any of the gcode checks failed or not

        private bool failed;

        //MATH HELP stuff
        private bool modalLinearMode, modalArcMode;

        /// <summary>
        /// Toggled by CtrlIPress together with insertingFromHeader, with DevOptionInUseVis showing
        /// the current state.
        /// </summary>
        private bool devInsertingFromHeader;
        private bool insertingNewItem;
        public bool cuttingItems;
        private bool groupingItems;
        /// <summary>
        /// Only while true do the plain X, Y, Z and A keys and the teach functions write taught
        /// values, and teachWindow must then be set because its Context is read.
        /// </summary>
        private bool teachActive;
        /// <summary>
        /// While true, F10 is passed to moveOriginWindow.Accept_F10 instead of clicking the F10
        /// button, so moveOriginWindow must be set.
        /// </summary>
        private bool moveOriginActive;
        /// <summary>
        /// mathHelpMode turns the Left and Right keys into jumps between the two locked focus
        /// elements declared below.
        /// </summary>
        public bool helpMode, mathHelpMode;
        internal bool redrawGraph;
        public bool teachLaserActive;
        private int startRemoved, endRemoved, startAdded, endAdded;

        // For when locking the UIControls focusing to a label when switching F6 or F7 panels
        public IInputElement leftFocusedElement;
        /// <summary>
        /// Both must be non-null whenever mathHelpMode is on, since the Left and Right branches
        /// call Focus on them with no check.
        /// </summary>
        public IInputElement rightFocusedElement;
        private readonly StartupInfo startup;

        // Subview models
        // The side menus
        private LineMenuViewModel lineMenu;
        private ArcMenuViewModel arcMenu;
        private CircFrameViewModel circMenu;
        private RecFrameViewModel recMenu;
        private readonly SetupViewModel setupMenu;
        private readonly PrefSetupViewModel prefSetupMenu;
        private readonly DXFSVGPreferencesMenuViewModel dxfSvgSetupMenu;
        private NewMenuViewModel newMenu;
        private HeaderMenuViewModel headerMenu;
        private RapidMenuViewModel rapidMenu;
        private GroupMenuViewModel groupMenu;
        private RepeatMenuViewModel repeatMenu;
        private RotateMenuViewModel rotateMenu;
        private MirrorMenuViewModel mirrorMenu;
        private NestingMenuViewModel nestMenu;
        private UnmodifiableMenuViewModel unmodMenu;
        private MathHelpMenuViewModel mathHelpMenu;
        public TriangleRightMenuViewModel triRightMenu;
        public TriangleOtherMenuViewModel triOtherMenu;
        public TangentLineArcMenuViewModel tanLineArcMenu;
        public TangentArcArcMenuViewModel tanArcArcMenu;
        public TangentLineArcArcMenuViewModel tanLineArcArcMenu;
        public TangentArcArcArcMenuViewModel tanArcArcArcMenu;
        public IntersectionLineLineMenuViewModel intersectionLineLineMenu;
        public IntersectionLineArcMenuViewModel intersectionLineArcMenu;
        public IntersectionArcArcMenuViewModel intersectionArcArcMenu;
        private Control eventList;

        /// <summary>
        /// Supplies the X, Y, Z and A screen values that the teach functions copy into menu fields.
        /// </summary>
        private TeachMode teachWindow;
        //for move origin 
        public MoveOrigin moveOriginWindow;
        public MoveOriginViewModel moveOriginModel;

        private readonly SimpleMessenger simpleMessenger;
        private WindowState lastState;

        /// <summary>
        /// Handles the keyboard shortcuts of the window: navigation through the menus and the event list,
        /// the function key buttons, zooming, clipboard, undo/redo and the teach mode keys.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // OriginalSource is the element that received the key; the Enter, Tab and arrow
            // helpers read its Uid and move focus from it, so it must be a UIElement whenever
            // those branches run.
            UIElement uie = e.OriginalSource as UIElement;
            Key actualKey = HelperFunctions.RealKey(e);

            // Branches are tried in order and at most one runs, so earlier checks win: Ctrl+X is
            // taken by the cut branch and Ctrl+Z and Ctrl+Y by undo and redo, even when their
            // inner guards fail, before the teach-mode X, Y and Z branches are reached.
            if (actualKey == Key.Return)
            {
                EnterPressed(e, uie);
            }
            else if (actualKey == Key.Tab && Keyboard.Modifiers != ModifierKeys.Shift)
            {
                // Any modifier state other than Shift alone, including Ctrl+Tab, counts as a
                // forward Tab here.
                TabPressed(e, uie);
            }
            else if (Keyboard.Modifiers == ModifierKeys.Shift && actualKey == Key.Tab)
            {
                ShiftTabPressed(e, uie);
            }
            else if (actualKey == Key.Up)
            {
                UpPressed(e, uie);
            }
            else if (actualKey == Key.Down)
            {
                DownPressed(e, uie);
            }
            else if (actualKey == Key.F1)
            {
                // Raising ClickEvent runs the button's own Click handlers, so each function key
                // acts exactly like clicking its button; marking the event handled keeps the key
                // from reaching the focused control.
                f1Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.F2)
            {
                f2Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.F3)
            {
                f3Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.F4)
            {
                f4Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.F5)
            {
                f5Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.F6)
            {
                f6Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.F7)
            {
                f7Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.F8)
            {
                f8Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.F9)
            {
                f9Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.F10)
            {
                // F10 cannot be used for special cases
                if (moveOriginActive)
                {
                    // While the move origin window is active it takes F10 itself, and the early
                    // return skips both the focus change and the F10 button click below.
                    moveOriginWindow.Accept_F10();
                    return;
                }


                // Focus moves to EscapeButton first, so the field being edited loses keyboard
                // focus before the F10 click handler runs.
                Keyboard.Focus(EscapeButton);
                f10Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.F11)
            {
                f11Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.F12)
            {
                f12Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else if (actualKey == Key.Home)
            {
                // Home and End only act when no Placeholder is in DataSet; selection, scroll
                // position, currEvent and the graph highlight are updated together so that later
                // arrow keys continue from the new position.
                if (!Context.DataSet.Contains(Placeholder))
                {
                    UnselectAllEvents();
                    SelectEvent(0, true);
                    EventList.ScrollToTop();
                    currEvent = 0;
                    HighlightEventOnGraph();
                }
            }
            else if (actualKey == Key.End)
            {
                if (!Context.DataSet.Contains(Placeholder))
                {
                    UnselectAllEvents();
                    // The last event sits at Count - 1; with 8 events that is index 7.
                    SelectEvent(Context.DataSet.Count - 1, true);
                    EventList.ScrollToBottom();
                    currEvent = Context.DataSet.Count - 1;
                    HighlightEventOnGraph();
                }
            }

            else if (actualKey == Key.Prior)
            {
                // Page Up and Page Down also accept the open menu first when one is shown before
                // changing the selection.
                PageUpPressed(e);
            }
            else if (actualKey == Key.Next)
            {
                PageDownPressed(e);
            }
            else if (actualKey == Key.OemMinus || actualKey == Key.Subtract)
            {
                // Zoom keys act only when no right-side menu is open or the menu is None or Setup,
                // and never in New; otherwise the key is left unhandled and goes on to the focused
                // control, so a minus or plus can still be typed into a menu field.
                if ((context.RightSelectedViewModel == null || currMenu == Menu.None || currMenu == Menu.Setup) && currMenu != Menu.New)
                {
                    // Each press shrinks the scale by a tenth of itself with a floor of 0.1: 1.0
                    // becomes 0.9 and then 0.81, while 0.105 would become 0.0945 and is clamped to
                    // 0.1.
                    scaleFactor = Math.Max(0.1, scaleFactor - 0.1 * scaleFactor);
                    // The scale and both pan values are passed by reference, so UpdateGraph may
                    // change them and the window keeps whatever values it leaves.
                    grapher.UpdateGraph(ref scaleFactor, ref panLeftRight, ref panUpDown, null);
                    grapher.PersistHighlight();
                    e.Handled = true;
                }
            }
            else if (actualKey == Key.OemPlus || actualKey == Key.Add)
            {
                if ((context.RightSelectedViewModel == null || currMenu == Menu.None || currMenu == Menu.Setup) && currMenu != Menu.New)
                {
                    // Zooming in grows the scale by a tenth with no upper bound, so in and out are
                    // not exact inverses: 1.0 goes to 1.1, and zooming back out gives 0.99.
                    scaleFactor += 0.1 * scaleFactor;
                    grapher.UpdateGraph(ref scaleFactor, ref panLeftRight, ref panUpDown, null);
                    grapher.PersistHighlight();
                    e.Handled = true;
                }
            }
            else if (actualKey == Key.Delete ||
            (Keyboard.Modifiers == ModifierKeys.Control && actualKey == Key.X))
            {
                // Delete and Ctrl+X share this branch; cutting is refused while a Placeholder is
                // in DataSet, in the Setup or New menu, or while modifyClicked is set, and the key
                // is then left unhandled.
                if (!Context.DataSet.Contains(Placeholder) && currMenu != Menu.Setup && !modifyClicked && currMenu != Menu.New)
                {
                    CutFunction();
                    e.Handled = true;
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control &&
            actualKey == Key.C)
            {
                // Copy has the same guards as cut, except that it is also allowed in the New menu.
                if (!Context.DataSet.Contains(Placeholder) && currMenu != Menu.Setup && !modifyClicked)
                {
                    CopyFunction();
                    e.Handled = true;
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control &&
            actualKey == Key.V)
            {
                // Paste uses the same guards as copy.
                if (!Context.DataSet.Contains(Placeholder) && currMenu != Menu.Setup && !modifyClicked)
                {
                    PasteFunction();
                    e.Handled = true;
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control &&
            actualKey == Key.S)
            {
                // Ctrl+S is handled in every state, with no menu or placeholder check.
                SaveAsFunction(sender, "");
                e.Handled = true;
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && actualKey == Key.I)
            {
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && actualKey == Key.Z)
            {
                // Undo and redo are handled in every state, with no checks made here.
                UndoFunction();
                e.Handled = true;
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && actualKey == Key.Y)
            {
                RedoFunction();
                e.Handled = true;
            }
            else if (actualKey == Key.X && teachActive)
            {
                XFunction();
                e.Handled = true;
            }
            else if (actualKey == Key.Y && teachActive)
            {
                YFunction();
                e.Handled = true;
            }
            else if (actualKey == Key.Z && teachActive)
            {
                ZFunction();
                e.Handled = true;
            }
            else if (actualKey == Key.A && teachActive)
            {
                AFunction();
                e.Handled = true;
            }
            else if (actualKey == Key.Left && mathHelpMode)
            {
                // Both arrow keys are marked handled, so in math help mode they no longer move a
                // text caret within a field.
                leftFocusedElement.Focus();
                e.Handled = true;
            }
            else if (actualKey == Key.Right && mathHelpMode)
            {
                rightFocusedElement.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="uie"></param>
        private void EnterPressed(KeyEventArgs e, UIElement uie)
        {

            // Enter acts like Tab while a menu is open, apart from the guards below. In the New
            // menu it always clicks F10, whether or not a view model is set. With no menu open it
            // calls ModifyFunction on the current event.
            if (context.RightSelectedViewModel != null || context.SelectedViewModel != null)
            {
                if (currMenu != Menu.New)
                {
                    // The focused element is captured before focus moves, so it can be restored
                    // when isNumberIssue is set.
                    IInputElement focused = Keyboard.FocusedElement;
                    if (context.LeftSelectedViewModel != null)
                    {
                        // When a left-side view model is shown and focus sits on one of these nine
                        // named math help items, the method returns before e.Handled is set, so
                        // Enter reaches that item itself. The cast requires the focused element to
                        // be a FrameworkElement.
                        if (((FrameworkElement)focused).Name.Equals("TriangleRight") ||
                        ((FrameworkElement)focused).Name.Equals("TriangleOther") ||
                        ((FrameworkElement)focused).Name.Equals("TangentLineArc") ||
                        ((FrameworkElement)focused).Name.Equals("TangentArcArc") ||
                        ((FrameworkElement)focused).Name.Equals("TangentLineArcArc") ||
                        ((FrameworkElement)focused).Name.Equals("TangentArcArcArc") ||
                        ((FrameworkElement)focused).Name.Equals("IntersectionLineLine") ||
                        ((FrameworkElement)focused).Name.Equals("IntersectionLineArc") ||
                        ((FrameworkElement)focused).Name.Equals("IntersectionArcArc"))
                        {
                            return;
                        }
                    }
                    // Uid LastTab marks the final field of a menu grid; Enter there wraps to the
                    // FirstTab field instead of leaving the grid.
                    if (uie.Uid.Equals("LastTab"))
                    {
                        FocusKeyboardOnFirstTabIndex(uie);
                    }
                    else
                    {
                        uie.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                    // isNumberIssue is checked after the focus move, so focus goes back to the
                    // field that had it and the flag is cleared for the next key.
                    if (isNumberIssue)
                    {
                        focused.Focus();
                        isNumberIssue = false;
                    }
                }
                else
                {
                    // In the New menu, Enter finishes through the F10 button after focus leaves
                    // the current field, the same way the F10 key does.
                    Keyboard.Focus(EscapeButton);
                    f10Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                    e.Handled = true;
                }
            }
            else if (currMenu == Menu.New)
            {
                Keyboard.Focus(EscapeButton);
                f10Button.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
            else
            {
                ModifyFunction();
            }
            // Enter ends up handled on every path except the math help early return.
            e.Handled = true;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="uie"></param>
        private void TabPressed(KeyEventArgs e, UIElement uie)
        {
            // Tab cycles within the menu grid: from the LastTab field it wraps to FirstTab, and
            // otherwise focus moves to the next element. The key is always handled, so WPF's own
            // tab navigation never runs.
            IInputElement focused = Keyboard.FocusedElement;
            if (uie.Uid.Equals("LastTab"))
            {
                FocusKeyboardOnFirstTabIndex(uie);
            }
            else
            {
                uie.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
            if (isNumberIssue)
            {
                focused.Focus();
                isNumberIssue = false;
            }
            e.Handled = true;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="uie"></param>
        private void ShiftTabPressed(KeyEventArgs e, UIElement uie)
        {
            // Mirror of TabPressed: from the FirstTab field focus wraps to LastTab, and otherwise
            // it moves to the previous element.
            IInputElement focused = Keyboard.FocusedElement;
            if (uie.Uid.Equals("FirstTab"))
            {
                FocusKeyboardOnLastTabIndex(uie);
            }
            else
            {
                uie.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
            }
            if (isNumberIssue)
            {
                focused.Focus();
                isNumberIssue = false;
            }
            e.Handled = true;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="uie"></param>
        private void UpPressed(KeyEventArgs e, UIElement uie)
        {
            // With a menu open, Up behaves like Shift+Tab; otherwise it moves the event selection.
            if (context.RightSelectedViewModel != null || context.SelectedViewModel != null)
            {
                IInputElement focused = Keyboard.FocusedElement;
                if (uie.Uid.Equals("FirstTab"))
                {
                    FocusKeyboardOnLastTabIndex(uie);
                }
                else
                {
                    uie.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                }
                if (isNumberIssue)
                {
                    focused.Focus();
                    isNumberIssue = false;
                }
            }
            else
            {
                // Moves to the previous event, wrapping from the first to the last: with 5 events,
                // index 0 goes to 4.
                if (currEvent != 0)
                {
                    currEvent--;
                }
                else
                {
                    currEvent = Context.DataSet.Count - 1;
                }
                UnselectAllEvents();
                SelectEvent(currEvent, true);
                // The scroll offset is 30 units per event, so index 4 is scrolled to 120.
                EventList.ScrollToVerticalOffset(30 * currEvent);

                HighlightEventOnGraph();
            }
            e.Handled = true;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="uie"></param>
        private void DownPressed(KeyEventArgs e, UIElement uie)
        {
            // With a menu open, Down behaves like Tab; otherwise it steps to the next event.
            if (context.RightSelectedViewModel != null || context.SelectedViewModel != null)
            {
                IInputElement focused = Keyboard.FocusedElement;
                if (uie.Uid.Equals("LastTab"))
                {
                    FocusKeyboardOnFirstTabIndex(uie);
                }
                else
                {
                    uie.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
                if (isNumberIssue)
                {
                    focused.Focus();
                    isNumberIssue = false;
                }
            }
            else
            {
                // Wraps from the last event to the first: with 5 events, index 4 goes to 0.
                if (currEvent != Context.DataSet.Count - 1)
                {
                    currEvent++;
                }
                else
                {
                    currEvent = 0;
                }
                UnselectAllEvents();
                SelectEvent(currEvent, true);
                EventList.ScrollToVerticalOffset(30 * currEvent);

                HighlightEventOnGraph();
            }
            e.Handled = true;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        private void PageUpPressed(KeyEventArgs e)
        {
            // With no right-side menu, Page Up steps the selection up like Up. With one open, the
            // edit is accepted first and the previous event is passed to ModifyFunction, the same
            // call Enter makes when no menu is open.
            if (context.RightSelectedViewModel == null)
            {
                if (currEvent != 0)
                {
                    currEvent--;
                }
                else
                {
                    currEvent = Context.DataSet.Count - 1;
                }
                UnselectAllEvents();
                SelectEvent(currEvent, true);
            }
            else
            {
                // A result of 1 from EventAcceptFunction stops here with the key handled, leaving
                // the selection and the open menu as they were.
                if (EventAcceptFunction() == 1)
                {
                    e.Handled = true;
                    return;
                }
                // The Placeholder is removed before the index is computed, so Count covers only
                // real events; with 5 events plus the placeholder, wrapping from index 0 lands on
                // 4.
                Context.DataSet.Remove(Placeholder);
                if (currEvent != 0)
                {
                    currEvent--;
                }
                else
                {
                    currEvent = Context.DataSet.Count - 1;
                }
                UnselectAllEvents();
                SelectEvent(currEvent, true);
                ModifyFunction();
            }
            // Both branches end by highlighting the new event and scrolling to 30 units per index.
            HighlightEventOnGraph();
            EventList.ScrollToVerticalOffset(30 * currEvent);
            e.Handled = true;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        private void PageDownPressed(KeyEventArgs e)
        {
            // Mirror of PageUpPressed moving forward, wrapping from the last event to the first.
            if (context.RightSelectedViewModel == null)
            {
                if (currEvent != Context.DataSet.Count - 1)
                {
                    currEvent++;
                }
                else
                {
                    currEvent = 0;
                }
                UnselectAllEvents();
                SelectEvent(currEvent, true);
                EventList.ScrollToVerticalOffset(30 * currEvent);
            }
            else
            {
                if (EventAcceptFunction() == 1)
                {
                    e.Handled = true;
                    return;
                }
                // Removing the Placeholder before the comparison with Count - 1 keeps it out of
                // the wrap point.
                Context.DataSet.Remove(Placeholder);
                if (currEvent != Context.DataSet.Count - 1)
                {
                    currEvent++;
                }
                else
                {
                    currEvent = 0;
                }
                UnselectAllEvents();
                SelectEvent(currEvent, true);
                ModifyFunction();
            }
            HighlightEventOnGraph();
            EventList.ScrollToVerticalOffset(30 * currEvent);
            e.Handled = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        private void CtrlIPress(KeyEventArgs e)
        {
            // Flips devInsertingFromHeader and insertingFromHeader together and shows or hides the
            // DevOptionInUseVis indicator to match; the event is always marked handled.
            if (devInsertingFromHeader)
            {
                devInsertingFromHeader = false;
                insertingFromHeader = false;
                context.DevOptionInUseVis = Visibility.Hidden;
            }
            else
            {
                devInsertingFromHeader = true;
                insertingFromHeader = true;
                context.DevOptionInUseVis = Visibility.Visible;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Used to focus the keyboard to the indicated Uid onKeyPress of return or tab
        /// </summary>
        /// <param name="uie"></param>
        public static void FocusKeyboardOnFirstTabIndex(UIElement uie)
        {
            // Climbs from the element's parent to the nearest ancestor whose type name is exactly
            // Grid, then searches that grid for the FirstTab element. A Grid ancestor and a
            // FirstTab element under it must exist: GetParent yields null past the root, and
            // FindUID returns null when nothing matches.
            DependencyObject curObj = VisualTreeHelper.GetParent(uie);
            Type currentType = curObj.GetType();
            // The match is on the exact type name, so a control derived from Grid under another
            // name is climbed past.
            while (!currentType.Name.Equals("Grid"))
            {
                curObj = VisualTreeHelper.GetParent(curObj);
                currentType = curObj.GetType();
            }
            UIElement foundUIE = FindUID(curObj, "FirstTab");
            foundUIE.Focus();
            Keyboard.Focus(foundUIE);
        }

        /// <summary>
        /// Same climb as FocusKeyboardOnFirstTabIndex, but it searches for the LastTab element;
        /// Shift+Tab and Up use it to wrap backwards.
        /// </summary>
        public static void FocusKeyboardOnLastTabIndex(UIElement uie)
        {
            DependencyObject curObj = VisualTreeHelper.GetParent(uie);
            Type currentType = curObj.GetType();
            while (!currentType.Name.Equals("Grid"))
            {
                curObj = VisualTreeHelper.GetParent(curObj);
                currentType = curObj.GetType();
            }
            UIElement foundUIE = FindUID(curObj, "LastTab");
            foundUIE.Focus();
            Keyboard.Focus(foundUIE);
        }

        /// <summary>
        /// Depth-first search below parent that returns the first descendant whose Uid equals uid,
        /// testing each child before its own subtree; parent itself is not tested, and null comes
        /// back when nothing matches.
        /// </summary>
        public static UIElement FindUID(DependencyObject parent, string uid)
        {
            var count = VisualTreeHelper.GetChildrenCount(parent);
            if (count == 0)
                return null;

            for (var i = 0; i < count; i++)
            {
                UIElement el;
                // For a Viewbox, its Child is searched in place of its visual child.
                if (parent is System.Windows.Controls.Viewbox)
                {
                    el = ((Viewbox)parent).Child;
                }
                else
                {
                    el = VisualTreeHelper.GetChild(parent, i) as UIElement;
                }

                if (el != null)
                {


                    if (el.Uid == uid)
                        return el;

                    // The recursion returns as soon as a match is found, so earlier children win
                    // over later siblings.
                    el = FindUID(el, uid);
                    if (el != null)
                        return el;
                }
            }
            return null;
        }
        /// <summary>
        /// A function that handles the logic with the X key from the keyboard. Sets the taught X value 
        /// on the appropriate element (if in Teach mode).
        /// </summary>
        public void XFunction()
        {
            // Acts only in teach mode, and only when App.LastFocusedElement is a FrameworkElement,
            // whose Name is used as the target field.
            if (teachActive)
            {
                if (!(App.LastFocusedElement is FrameworkElement teach))
                    return;
                string val = teachWindow.Context.XValueScreen;
                // In plasma mode the target is fixed by currMenu rather than by focus: in the Line
                // menu, X writes LineEndXScreen whichever field was focused. The Arc menu is the
                // exception, writing only into the focused field and only when it is one of the
                // three arc X fields; menus not listed set nothing.
                if (IsPlasma)
                {
                    switch (currMenu)
                    {
                        case MainWindow.Menu.Rapid:
                            SetValue("RapidEndXScreen", val);
                            break;
                        case MainWindow.Menu.Line:
                            SetValue("LineEndXScreen", val);
                            break;
                        case MainWindow.Menu.Arc:
                            if (!teach.Name.Equals("ArcMidXScreen") && !teach.Name.Equals("ArcEndXScreen") && !teach.Name.Equals("ArcCentXScreen"))
                            {
                                return;
                            }
                            else
                            {
                                SetValue(teach.Name, val);
                            }
                            break;
                        case MainWindow.Menu.CircFrame:
                            SetValue("CircFrameCentPosXScreen", val);
                            break;
                        case MainWindow.Menu.RecFrame:
                            SetValue("RecFramePosXScreen", val);
                            break;
                        case MainWindow.Menu.Repeat:
                            SetValue("IncrementXScreen", val);
                            break;
                        case MainWindow.Menu.Rotate:
                            SetValue("CenterXScreen", val);
                            break;
                        case MainWindow.Menu.Mirror:
                            SetValue("XOffsetScreen", val);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Outside plasma mode the value goes into whatever field was last focused,
                    // chosen by its Name.
                    SetValue(teach.Name, val);
                }
                // handled occurs in Window_PreviewKeyDown 
            }
        }
        /// <summary>
        /// A function that handles the logic with the Y key from the keyboard. Sets the taught Y value 
        /// on the appropriate element (if in Teach mode).
        /// </summary>
        public void YFunction()
        {
            if (teachActive)
            {
                if (!(App.LastFocusedElement is FrameworkElement teach))
                    return;
                string val = teachWindow.Context.YValueScreen;
                // Same menu-to-field choice as XFunction using the Y fields; in the Arc menu only
                // the mid, end and centre Y fields accept the value.
                if (IsPlasma)
                {
                    switch (currMenu)
                    {
                        case MainWindow.Menu.Rapid:
                            SetValue("RapidEndYScreen", val);
                            break;
                        case MainWindow.Menu.Line:
                            SetValue("LineEndYScreen", val);
                            break;
                        case MainWindow.Menu.Arc:
                            if (!teach.Name.Equals("ArcMidYScreen") && !teach.Name.Equals("ArcEndYScreen") && !teach.Name.Equals("ArcCentYScreen"))
                            {
                                return;
                            }
                            else
                            {
                                SetValue(teach.Name, val);
                            }
                            break;
                        case MainWindow.Menu.CircFrame:
                            SetValue("CircFrameCentPosYScreen", val);
                            break;
                        case MainWindow.Menu.RecFrame:
                            SetValue("RecFramePosYScreen", val);
                            break;
                        case MainWindow.Menu.Repeat:
                            SetValue("IncrementYScreen", val);
                            break;
                        case MainWindow.Menu.Rotate:
                            SetValue("CenterYScreen", val);
                            break;
                        case MainWindow.Menu.Mirror:
                            SetValue("YOffsetScreen", val);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    SetValue(teach.Name, val);
                }
                // handled occurs in Window_PreviewKeyDown 
            }
        }
        /// <summary>
        /// A function that handles the logic with the Z key from the keyboard. Sets the taught Z value 
        /// on the focused element (if in Teach mode).
        /// </summary>
        public void ZFunction()
        {
            if (teachActive)
            {
                if (!(App.LastFocusedElement is FrameworkElement teach))
                    return;
                // Z and A have no plasma mapping; they always write into the last focused field by
                // name.
                string val = teachWindow.Context.ZValueScreen;
                SetValue(teach.Name, val);
                // handled occurs in Window_PreviewKeyDown 
            }
        }
        /// <summary>
        /// A function that handles the logic with the A key from the keyboard. Sets the taught A value 
        /// on the focused element (if in Teach mode).
        /// </summary>
        public void AFunction()
        {
            if (teachActive)
            {
                if (!(App.LastFocusedElement is FrameworkElement teach))
                    return;
                string val = teachWindow.Context.AValueScreen;
                SetValue(teach.Name, val);
                // handled occurs in Window_PreviewKeyDown 
            }
        }

        /// <summary>
        /// Writes the taught X and Y together into the pair containing the last focused field, so
        /// focusing either LineEndXScreen or LineEndYScreen sets both line end coordinates. Unlike
        /// XFunction, it ignores IsPlasma and currMenu.
        /// </summary>
        public void XYFunction()
        {
            if (teachActive)
            {
                if (!(App.LastFocusedElement is FrameworkElement teach))
                    return;
                string fieldX;
                string fieldY;
                switch (teach.Name)
                {
                    case "RapidEndXScreen":
                    case "RapidEndYScreen":
                        fieldX = "RapidEndXScreen";
                        fieldY = "RapidEndYScreen";
                        break;
                    case "LineEndXScreen":
                    case "LineEndYScreen":
                        fieldX = "LineEndXScreen";
                        fieldY = "LineEndYScreen";
                        break;
                    case "ArcMidXScreen":
                    case "ArcMidYScreen":
                        fieldX = "ArcMidXScreen";
                        fieldY = "ArcMidYScreen";
                        break;
                    case "ArcEndXScreen":
                    case "ArcEndYScreen":
                        fieldX = "ArcEndXScreen";
                        fieldY = "ArcEndYScreen";
                        break;
                    case "ArcCentXScreen":
                    case "ArcCentYScreen":
                        fieldX = "ArcCentXScreen";
                        fieldY = "ArcCentYScreen";
                        break;
                    case "CircFrameCentPosXScreen":
                    case "CircFrameCentPosYScreen":
                        fieldX = "CircFrameCentPosXScreen";
                        fieldY = "CircFrameCentPosYScreen";
                        break;
                    case "RecFramePosXScreen":
                    case "RecFramePosYScreen":
                        fieldX = "RecFramePosXScreen";
                        fieldY = "RecFramePosYScreen";
                        break;
                    case "IncrementXScreen":
                    case "IncrementYScreen":
                        fieldX = "IncrementXScreen";
                        fieldY = "IncrementYScreen";
                        break;
                    case "CenterXScreen":
                    case "CenterYScreen":
                        fieldX = "CenterXScreen";
                        fieldY = "CenterYScreen";
                        break;
                    case "XOffsetScreen":
                    case "YOffsetScreen":
                        fieldX = "XOffsetScreen";
                        fieldY = "YOffsetScreen";
                        break;
                    default:
                        fieldX = "";
                        fieldY = "";
                        break;
                }
                // A focused field outside the ten known pairs sets nothing.
                if (string.IsNullOrEmpty(fieldX) || string.IsNullOrEmpty(fieldY))
                {
                    return;
                }

                // X is written before Y. Afterwards focus moves on from the taught field, and once
                // more from App.LastFocusedElement as read after that first move.
                SetValue(fieldX, teachWindow.Context.XValueScreen);
                SetValue(fieldY, teachWindow.Context.YValueScreen);
                // move focus through
                teach.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                (App.LastFocusedElement as UIElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                // handled occurs in Window_PreviewKeyDown 
            }
        }
    }
}
