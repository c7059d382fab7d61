/*
 * Routes the main window's mouse input and menu or button clicks to the window's menu, accept and
 * edit functions, and marks each routed event handled so it does not travel further up the element
 * tree. Mouse drag and wheel change the shared view fields scaleFactor, panLeftRight and
 * panUpDown, then pass them by reference to grapher.UpdateGraph. While moveOriginActive is set,
 * pointer input fills moveOriginModel instead of selecting shapes. Clicks on the event list or on
 * drawn shapes turn event numbers into DataSet indexes and keep currEvent as the anchor for
 * Shift-range selection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PlasmaInterconStandalone.ViewModel;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using PlasmaInterconStandalone.MoveOriginWindow;

namespace PlasmaInterconStandalone
{
public partial class MainWindow : Window
{
    #region parameters of raw programming entities..

    /// <summary>
    /// Copies value into the line–line intersection menu property whose name equals varName. A name
    /// with no case changes nothing. The two intersection result names match a case but assign
    /// nothing.
    /// </summary>
    private void SetValueForIntersectionLineLine(string varName, string value)
    {
        switch (varName)
        {
            case "Line1X1Screen":
                intersectionLineLineMenu.Line1X1Screen = value;
                break;
            case "Line1Y1Screen":
                intersectionLineLineMenu.Line1Y1Screen = value;
                break;
            case "Line1X2Screen":
                intersectionLineLineMenu.Line1X2Screen = value;
                break;
            case "Line1Y2Screen":
                intersectionLineLineMenu.Line1Y2Screen = value;
                break;
            case "Line1AngleScreen":
                intersectionLineLineMenu.Line1AngleScreen = value;
                break;
            case "Line2X1Screen":
                intersectionLineLineMenu.Line2X1Screen = value;
                break;
            case "Line2Y1Screen":
                intersectionLineLineMenu.Line2Y1Screen = value;
                break;
            case "Line2X2Screen":
                intersectionLineLineMenu.Line2X2Screen = value;
                break;
            case "Line2Y2Screen":
                intersectionLineLineMenu.Line2Y2Screen = value;
                break;
            case "Line2AngleScreen":
                intersectionLineLineMenu.Line2AngleScreen = value;
                break;
            case "IntersectionXScreen":
                
                break;
            case "IntersectionYScreen":
                
                break;
        }
    }
    /// <summary>
    /// Same name-to-property copy for the line–arc intersection menu. The four intersection result
    /// names match a case without assigning anything.
    /// </summary>
    private void SetValueForIntersectionLineArc(string varName, string value)
    {
        switch (varName)
        {
            case "CircleXScreen":
                intersectionLineArcMenu.CircleXScreen = value;
                break;
            case "CircleYScreen":
                intersectionLineArcMenu.CircleYScreen = value;
                break;
            case "CircleRadiusScreen":
                intersectionLineArcMenu.CircleRadiusScreen = value;
                break;
            case "LineX1Screen":
                intersectionLineArcMenu.LineX1Screen = value;
                break;
            case "LineY1Screen":
                intersectionLineArcMenu.LineY1Screen = value;
                break;
            case "LineX2Screen":
                intersectionLineArcMenu.LineX2Screen = value;
                break;
            case "LineY2Screen":
                intersectionLineArcMenu.LineY2Screen = value;
                break;
            case "LineAngleScreen":
                intersectionLineArcMenu.LineAngleScreen = value;
                break;
            case "Intersection1XScreen":
                
                break;
            case "Intersection1YScreen":
                
                break;
            case "Intersection2XScreen":
                
                break;
            case "Intersection2YScreen":
                
                break;
        }
    }
    /// <summary>
    /// Same name-to-property copy for the arc–arc intersection menu, covering two circles' centre
    /// and radius. The intersection result names assign nothing.
    /// </summary>
    private void SetValueForIntersectionArcArc(string varName, string value)
    {
        switch (varName)
        {
            case "Circle1XScreen":
                intersectionArcArcMenu.Circle1XScreen = value;
                break;
            case "Circle1YScreen":
                intersectionArcArcMenu.Circle1YScreen = value;
                break;
            case "Circle1RadiusScreen":
                intersectionArcArcMenu.Circle1RadiusScreen = value;
                break;
            case "Circle2XScreen":
                intersectionArcArcMenu.Circle2XScreen = value;
                break;
            case "Circle2YScreen":
                intersectionArcArcMenu.Circle2YScreen = value;
                break;
            case "Circle2RadiusScreen":
                intersectionArcArcMenu.Circle2RadiusScreen = value;
                break;
            case "Intersection1XScreen":
                
                break;
            case "Intersection1YScreen":
                
                break;
            case "Intersection2XScreen":
                
                break;
            case "Intersection2YScreen":
                
                break;
        }
    }
    #endregion

    /// <summary>
    /// Returns the same object as the context field; the handlers below use both names for the one
    /// view model.
    /// </summary>
    public PlasmaInterconStandalone.ViewModel.MainViewModel Context
    {
        get { return context; }
    }
    void MouseMoveGraph(object sender, MouseEventArgs e)
    {
        //panning
        if (e.LeftButton == MouseButtonState.Pressed)
        {
            // Position is taken relative to GraphGrid, so deltas are in grid pixels and not window
            // pixels.
            Point mousePosScreen = e.GetPosition(GraphGrid);
            // On the first pressed move isMousePanning is still false, so only the reference point
            // is stored. This keeps a stale mousePositionGraph from a previous drag from causing a
            // jump.
            if (isMousePanning)
            {
                // Pixel deltas are divided by scaleFactor to get graph units. For example, a 20 px
                // drag at scaleFactor 2 shifts the pan by 10.
                var deltaX = mousePosScreen.X - mousePositionGraph.X;
                var deltaY = mousePosScreen.Y - mousePositionGraph.Y;
                //Panning up and down.
                if (context.InvertYAxis.Equals("Yes"))
                {
                    // With the Y axis inverted, the sign is flipped so the pan still moves the
                    // same way on screen as the drag.
                    panUpDown -= deltaY / scaleFactor;
                }
                else
                {
                    panUpDown += deltaY / scaleFactor;
                }

                //panning left and right.
                if (context.InvertXAxis.Equals("Yes"))
                {
                    // Same sign flip for an inverted X axis.
                    panLeftRight -= deltaX / scaleFactor;
                }
                else
                {
                    panLeftRight += deltaX / scaleFactor;
                }
                // The three fields are passed by ref, so any value UpdateGraph writes back is kept
                // for the next move and the next zoom.
                grapher.UpdateGraph(ref scaleFactor, ref panLeftRight, ref panUpDown);
                e.Handled = true;

            }
            // The reference is reset on every pressed move, so each delta measures only the step
            // since the last event and not the whole drag.
            mousePositionGraph = mousePosScreen;
            isMousePanning = true;
        }
        else
        {
            // Releasing the button ends the drag, so the next press starts again with a fresh
            // reference point.
            isMousePanning = false;
            // The highlight is reapplied after movement unless origin placement is active.
            if (!moveOriginActive)
                grapher.PersistHighlight();
        }
    }
    /// <summary>
    /// Converts a GraphGrid point to graph coordinates with RevertPoint and shows them in the
    /// move-origin fields as text. ToString uses the current culture. It also draws the crosshair
    /// at that graph point. It does nothing while panning, so a drag cannot set the origin.
    /// </summary>
    public void MouseSetOrigin(Point mousePosXY)
    {
        if (moveOriginActive && !isMousePanning)
        {
            Point revertedXY = grapher.RevertPoint(mousePosXY);
            moveOriginModel.OriginPointXScreen = revertedXY.X.ToString();
            moveOriginModel.OriginPointYScreen = revertedXY.Y.ToString();
            grapher.AddOriginCrossHair(revertedXY);
        }
    }
    void Window_MouseWheel(object sender, MouseWheelEventArgs e)
    {
        //zooming..
        if (e.Source.Equals(GraphGrid))
        {
            if (e.Delta > 0)
            {
                // Each step in grows the scale by 10% of its current value: 1.0 becomes 1.1, then
                // 1.21.
                scaleFactor += 0.1 * scaleFactor;
            }
            else
            {
                // Each step out shrinks the scale by 10% but never below 0.1. For example, 1.0
                // becomes 0.9, while at 0.1 the result 0.09 is raised back to 0.1. This keeps the
                // divisor used in panning above zero.
                scaleFactor = Math.Max(0.1, scaleFactor - (0.1 * scaleFactor));
            }
            grapher.UpdateGraph(ref scaleFactor, ref panLeftRight, ref panUpDown);
            grapher.PersistHighlight();
        }
    }

    void ZoomAll_Click(Object sender, MouseButtonEventArgs e)
    {
        // ZoomAll sets all three view fields through out parameters, replacing the user's current
        // zoom and pan.
        grapher.ZoomAll(out scaleFactor, out panLeftRight, out panUpDown);
        grapher.PersistHighlight();
        e.Handled = true;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        // While origin placement is active, the live coordinate readout follows the pointer in
        // graph units. It uses the same RevertPoint conversion as MouseSetOrigin.
        if (e.Source.Equals(GraphGrid) && moveOriginActive)
        {
            Point revertedXY = grapher.RevertPoint(e.GetPosition(GraphGrid));
            moveOriginModel.LivePointXScreen = revertedXY.X.ToString();
            moveOriginModel.LivePointYScreen = revertedXY.Y.ToString();
        }
    }

    protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
    {
        // Double-click places the origin. The isMousePanning check keeps a button held during a
        // drag from triggering it.
        if (e.Source.Equals(GraphGrid) && moveOriginActive && !isMousePanning)
        {
            MouseSetOrigin(e.GetPosition(GraphGrid));
        }
    }

    public void SelectFromShape(object sender, MouseButtonEventArgs e)
    {
        // Shape clicks are ignored while the Placeholder entry is in the DataSet or origin
        // placement is on.
        if (!Context.DataSet.Contains(Placeholder) && !moveOriginActive)
        {
            // Each drawn element's Tag holds the event number of the DataSet row it was drawn
            // from.
            int eventNumber = Convert.ToInt32((sender as CustomUIElement).Tag);
            int index = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList(), eventNumber);

            // A lookup result of -1 means the event is hidden inside a collapsed group. The owning
            // group is the collapsed Group row whose event number is below the target while the
            // next row's event number is above it. For example, a collapsed group 10 followed by
            // row 15 owns event 12. The loop stops one short of Count because it reads row i+1.
            if (index == -1) // find parent group if collapsed
            {
                for (int i = 0; i < Context.DataSet.Count-1; i++)
                {
                    if (Context.DataSet[i].Type == Data.Shape.Group && Context.DataSet[i].Collapsed &&
                        Context.DataSet[i].EventNumber < eventNumber && Context.DataSet[i + 1].EventNumber > eventNumber)
                    { // expand
                        ExpandGroup(i);
                        // The index is looked up again because expanding the group inserts rows
                        // and shifts positions.
                        index = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList(), eventNumber);
                        break;
                    }
                }
            }

            // EventAcceptFunction runs before the selection changes, so it still acts on the
            // previously selected event.
            EventAcceptFunction();
            UnselectAllEvents();
            SelectEvent(index, true);
            currEvent = index;
            // The highlight uses the row's event number, so it matches the element whose Tag was
            // clicked.
            grapher.HighlightGraphElement(Context.DataSet[index].EventNumber);
            navigator.CloseRightView();
            ModifyFunction();
        }
    }

    private void EscapeButton_Click(Object sender, RoutedEventArgs e)
    {
        EscapeButtonFunction(true);
        e.Handled = true;
    }

    private void Rapid_Accept_Click(Object sender, RoutedEventArgs e)
    {
        RapidAcceptFunction();
        e.Handled = true;
    }

    private void Line_Accept_Click(object sender, RoutedEventArgs e)
    {
        LineAcceptFunction();
        e.Handled = true;
    }

    private void Arc_Accept_Click(Object sender, RoutedEventArgs e)
    {
        ArcAcceptFunction();
        e.Handled = true;
    }

    private void Circ_Accept_Click(Object sender, RoutedEventArgs e)
    {
        CircAcceptFunction();
        e.Handled = true;
    }

    private void Rect_Accept_Click(Object sender, RoutedEventArgs e)
    {
        RectAcceptFunction();
        e.Handled = true;
    }

    private void Group_Accept_Click(Object sender, RoutedEventArgs e)
    {
        GroupAcceptFunction();        
        e.Handled = true;
    }

    private void GroupEnd_Accept_Click(Object sender, RoutedEventArgs e)
    {
        GroupEndAcceptFunction();
        e.Handled = true;
    }

    private void Header_Accept_Click(Object sender, RoutedEventArgs e)
    {
        HeaderAcceptFunction();
        e.Handled = true;
    }

    private void Modify_Click(Object sender, RoutedEventArgs e)
    {
        ModifyFunction();
        e.Handled = true;
    }

    private void Rapid_Click(object sender, RoutedEventArgs e)
    {
        RapidMenu();
        e.Handled = true;
    }

    private void Line_Click(object sender, RoutedEventArgs e)
    {
        LineMenu();
        e.Handled = true;
    }

    private void Arc_Click(object sender, RoutedEventArgs e)
    {
        ArcMenu();
        e.Handled = true;
    }

    private void Circle_Click(object sender, RoutedEventArgs e)
    {
        CircleMenu();
        e.Handled = true;
    }

    private void Rect_Click(object sender, RoutedEventArgs e)
    {
        RectMenu();
        e.Handled = true;
    }

    private void Insert_Click(object sender, RoutedEventArgs e)
    {
        InsertMenu();
        e.Handled = true;
    }

    private void File_Click(object sender, RoutedEventArgs e)
    {
        FileMenu();
        e.Handled = true;
    }

    private void Setup_Click(object sender, RoutedEventArgs e)
    {
        SetupMenu();
        e.Handled = true;
    }
    private void PrefSetup_Click(object sender, RoutedEventArgs e)
    {
        PrefSetupMenu();
        e.Handled = true;
    }

    private void New_Click(object sender, RoutedEventArgs e)
    {
        NewMenu();
        e.Handled = true;
    }

    private void Header_Click(object sender, RoutedEventArgs e)
    {
        HeaderMenu();
        e.Handled = true;
    }

    private void EndProg_Click(object sender, RoutedEventArgs e)
    {
        EndProgMenu();
        e.Handled = true;
    }

    public void Cut_Click(object sender, RoutedEventArgs e)
    {
        CutFunction();
        e.Handled = true;
    }

    public void Copy_Click(object sender, RoutedEventArgs e)
    {
        CopyFunction();
        e.Handled = true;
    }

    public void Paste_Click(object sender, RoutedEventArgs e)
    {
        PasteFunction();
        e.Handled = true;
    }

    private void Post_Click(object sender, RoutedEventArgs e)
    {
        PostFunction();
        e.Handled = true;
    }

    public void Group_Click(object sender, RoutedEventArgs e)
    {
        GroupFunction();
        e.Handled = true;
    }

    private void Empty_Click(object sender, RoutedEventArgs e)
    {
        // Shows a fixed notice and does nothing else.
        new PlasmaInterconStandalone.MessageBox.RYOMessageBox("Feature coming soon", PlasmaInterconStandalone.MessageBox.RYOMessageBox.Button.OK).ShowDialog();
        e.Handled = true;
    }

    private void Setup_Color_Accept_Click(Object sender, RoutedEventArgs e)
    {
        SetupColorAcceptFunction();
        e.Handled = true;
    }

    private void Setup_Accept_Click(Object sender, RoutedEventArgs e)
    {
        SetupAcceptFunction();
        e.Handled = true;
    }

    private void New_Accept_Click(Object sender, RoutedEventArgs e)
    {
        NewAcceptFunction();
        e.Handled = true;
    }

    public void Event_Click(object sender, RoutedEventArgs e)
    {
        ContentControl control = sender as ContentControl;

        // The row's Tag holds an event number, which is turned into the current DataSet index.
        int index = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList(), (int)control.Tag);

        // An open right-side editor is accepted before the selection changes, so its values apply
        // to the old event.
        if (context.RightSelectedViewModel != null)
        {
            EventAcceptFunction();
        }
        if (Keyboard.Modifiers == ModifierKeys.Control)
        {
            // Ctrl-click toggles one row. Index 0 and the last index are never toggled, and
            // UnselectHeadAndEndProg clears them in case they were selected.
            if(index > 0 && index < Context.DataSet.Count -1)
                ToggleEvent(index, true);

            // The Ctrl-clicked row becomes the anchor for a later Shift-click.
            currEvent = index;
            UnselectHeadAndEndProg();
        }
        else if (Keyboard.Modifiers == ModifierKeys.Shift)
        {
            UnselectHeadAndEndProg();
            if (currEvent != index)
            {
                // The anchor and both ends are clamped to 1 through Count-2, so the first and last
                // rows never enter a range. For example, with Count 10, anchor 7 and a click on 0,
                // rows 1 to 7 are selected. Earlier selections are kept, because nothing is
                // unselected first.
                currEvent = Math.Max(1, Math.Min(Context.DataSet.Count - 2, currEvent));
                var left_index = 0;
                var right_index = 0;
                if (index < currEvent)
                {
                    left_index = Math.Max(1, Math.Min(Context.DataSet.Count - 2, index));
                    right_index = Math.Max(1, Math.Min(Context.DataSet.Count - 2, currEvent));
                }                   
                else
                {
                    left_index = Math.Max(1, Math.Min(Context.DataSet.Count - 2, currEvent));
                    right_index = Math.Max(1, Math.Min(Context.DataSet.Count - 2, index));
                }

                for (int i = left_index; i <= right_index; i++)
                    SelectEvent(i, true);

                UnselectHeadAndEndProg();
            }
        }
        else
        {
            // A plain click replaces the whole selection with the one row and makes it the anchor.
            UnselectAllEvents();
            SelectEvent(index, true);
            currEvent = index;
        }
        
        // When checking is set, selection still changes, but the graph highlight, the right view
        // and the main menu are left untouched.
        if (!checking)
        {
            HighlightEventOnGraph();
            navigator.CloseRightView();
            MainMenuShow();
        }
        e.Handled = true;
    }
    private void Save_As_Click(object sender, RoutedEventArgs e)
    {
        SaveAsFunction(sender);
        e.Handled = true;
    }

    private void Load_Click(object sender, RoutedEventArgs e)
    {
        LoadFunction();
        e.Handled = true;
    }

    /// <summary>
    /// Opens the file a Recent Files item lists, as File → Load opens the chosen one. The item's
    /// path binding is refreshed first: ParseStartup refreshes only the headers, and a replaced
    /// element of Last20 raises no change notification. An empty slot does nothing. LoadICP
    /// returns without loading when its save prompt is cancelled or the file cannot be opened;
    /// only a job that was replaced makes the path the current file, so Save never writes the
    /// old job to it.
    /// </summary>
    private void Recent_File_Click(object sender, RoutedEventArgs e)
    {
        MenuItem item = (MenuItem)sender;
        item.GetBindingExpression(MenuItem.CommandParameterProperty)?.UpdateTarget();
        string filePath = item.CommandParameter as string;
        if (!string.IsNullOrEmpty(filePath))
        {
            try
            {
                // The first row is kept to compare afterwards with the first row LoadICP leaves
                // behind.
                Data headBefore = Context.DataSet.FirstOrDefault();
                LoadICP(filePath);
                if (Context.DataSet.Count > 0 && Context.DataSet[0] != headBefore)
                {
                    AddRecent(filePath);
                }
            }
            catch
            {
                navigator.CloseRightView();
                new PlasmaInterconStandalone.MessageBox.RYOMessageBox("File Could Not Be Loaded", PlasmaInterconStandalone.MessageBox.RYOMessageBox.MessageBoxType.Generic).ShowDialog();
            }
            // Runs after every attempt with a path, whether the load succeeded, was cancelled or
            // raised an exception that was caught.
            EscapeButtonFunction(false);
        }
        e.Handled = true;
    }

    private void Exit_Click(object sender, RoutedEventArgs e)
    {
        ExitFunction();
        e.Handled = true;
    }

    private void Undo_Click(object sender, RoutedEventArgs e)
    {
        UndoFunction();
        e.Handled = true;
    }

    private void Redo_Click(object sender, RoutedEventArgs e)
    {
        RedoFunction();
        e.Handled = true;
    }
    
    private void Move_Origin_Click(object sender, RoutedEventArgs e)
    {
        // One button toggles origin placement, and moveOriginActive decides which way it goes.
        if (moveOriginActive)
        {
            CloseMoveOrigin();
        }
        else
        {
            OpenMoveOrigin();
        }
        e.Handled = true;
    }

    private void DXF_Click(object sender, RoutedEventArgs e)
    {
        DXFFunction();
        e.Handled = true;
    }

    private void Repeat_Click(object sender, RoutedEventArgs e)
    {
        RepeatMenu();
        e.Handled = true;
    }

    private void Repeat_Accept_Click(object sender, RoutedEventArgs e)
    {
        RepeatAcceptFunction();
        e.Handled = true;
    }

    private void Rotate_Click(object sender, RoutedEventArgs e)
    {
        RotateMenu();
        e.Handled = true;
    }

    private void Rotate_Accept_Click(object sender, RoutedEventArgs e)
    {
        RotateAcceptFunction();
        e.Handled = true;
    }

    private void Mirror_Click(object sender, RoutedEventArgs e)
    {
        MirrorMenu();
        e.Handled = true;
    }

    private void Mirror_Accept_Click(object sender, RoutedEventArgs e)
    {
        MirrorAcceptFunction();
        e.Handled = true;
    }

    private void Tech_Support_Forum_Click(object sender, RoutedEventArgs e)
    {
        // Opens the support forum page in the browser.
        OpenBrowserLink("https://forum.vendor.example/viewforum.php?f=65");
        e.Handled = true;
    }

    private void Check_For_Updates_Click(object sender, RoutedEventArgs e)
    {
        OpenBrowserLink("https://www.vendor.example/downloads/software_downloads.html");
        e.Handled = true;
    }

    private void DXF_Export_Click(object sender, RoutedEventArgs e)
    {
        ExportDXFFunction();        
        e.Handled = true;
    }

    private void Footer_Accept_Click(object sender, RoutedEventArgs e)
    {
        FooterAcceptFunction();        
        e.Handled = true;
    }

    private void Teach_Mode_Click(Object sender, RoutedEventArgs e)
    {
        // The teachActive flag decides whether the same button opens or closes teach mode.
        if(teachActive)
        {
            CloseTeachMode();
        }
        else
        {
            TeachModeFunction();
        }
        e.Handled = true;
    }

    private void Graph_Click(object sender, RoutedEventArgs e)
    {
        GraphPreview.GraphFunction(true);
        e.Handled = true;
    }

    private void Help_Click(object sender, RoutedEventArgs e)
    {
        // helpMode records whether help is showing, and it must stay in step with the Help calls
        // so the next click does the opposite.
        if (helpMode)
        {
            helpMode = false;
            Help.CloseHelp();
        }
        else
        {
            helpMode = true;
            Help.HelpFunction();
        }
        e.Handled = true;
    }

    private void Math_Help_Click(object sender, RoutedEventArgs e)
    {
        MathHelpMenu();
        e.Handled = true;
    }

    private void Copy_Right_Click(object sender, RoutedEventArgs e)
    {
        RightCopyFunction();
        e.Handled = true;
    }

    private void Copy_Left_Click(object sender, RoutedEventArgs e)
    {
        LeftCopyFunction();
        e.Handled = true;
    }

    private void Hide_Math_Click(object sender, RoutedEventArgs e)
    {
        CloseMathHelp(false);
        e.Handled = true;
    }

    private void Clear_All_Click(object sender, RoutedEventArgs e)
    {
        mathHelpMenu.MathHelpClearAll();
        e.Handled = true;
    }

    private void Next_Solution_Click(object sender, RoutedEventArgs e)
    {
        mathHelpMenu.NextSolution();
        e.Handled=true;
    }

    private void Prev_Solution_Click(object sender, RoutedEventArgs e)
    {
        mathHelpMenu.PrevSolution();
        e.Handled=true;
    }

    private void Next_Solver_Click(object sender, RoutedEventArgs e)
    {
        mathHelpMenu.NextSolver();
        e.Handled=true;
    }

    private void Prev_Solver_Click(object sender, RoutedEventArgs e)
    {
        mathHelpMenu.PreviousSolver();
        e.Handled=true;
    }

    private void SVG_Click(object sender, RoutedEventArgs e)
    {
        SVGFunction();
        e.Handled = true;
    }

    private void Nest_Click(object sender, RoutedEventArgs e)
    {
        NestMenu();
        e.Handled=true;
    }

    private void Nest_Accept_Click(object sender, RoutedEventArgs e)
    {
        NestAcceptFunction();
        e.Handled = true;
    }

    private void Load_Preset_One_Click(Object sender, RoutedEventArgs e)
    {
        LoadPreset(1);
        e.Handled = true;
    }

    private void Load_Preset_Two_Click(Object sender, RoutedEventArgs e)
    {
        LoadPreset(2);
        e.Handled = true;
    }

    private void Save_Preset_One_Click(Object sender, RoutedEventArgs e)
    {
        SavePreset(1);
        e.Handled = true;
    }

    private void Save_Preset_Two_Click(Object sender, RoutedEventArgs e)
    {
        SavePreset(2);
        e.Handled = true;
    }

    private void Restore_Default_Settings_Click(Object sender, RoutedEventArgs e)
    {
        RestoreDefaultSettings();
        e.Handled = true;
    }
    private void AbsInc_Click(Object sender, RoutedEventArgs e)
    {
        AbsIncFunction();
        e.Handled = true;
    }

    private void Print_Event_List_Click(Object sender, RoutedEventArgs e)
    {
        // PrintFunction takes 0, 1 or 2 to print the event list, the graph, or both, matching
        // these three handlers.
        PrintFunction(0);
        e.Handled = true;
    }
    private void Print_Graph_Click(Object sender, RoutedEventArgs e)
    {
        PrintFunction(1);
        e.Handled = true;
    }
    private void Print_All_Click(Object sender, RoutedEventArgs e)
    {
        PrintFunction(2);
        e.Handled = true;
    }

    private void Unmodifiable_Accept_Click(Object Sender, RoutedEventArgs e)
    {
        UnmodifiableAcceptFunction();
        e.Handled = true;
    }

    private void MH_Graphic_On_Off_Click(object sender, RoutedEventArgs e)
    {
        // The off branch closes through Help.CloseHelp, the same call that help mode uses. The on
        // branch draws the math-help graphics and then returns focus to the last focused element.
        if (mathHelpGraphicsOn)
        {
            mathHelpGraphicsOn = false;
            Help.CloseHelp();
        }
        else
        {
            mathHelpGraphicsOn = true;
            MathHelp.MathHelpGraphics();
            App.LastFocusedElement.Focus();
        }
        e.Handled = true;
    }

    private void Move_Start_Forward_Click(object sender, RoutedEventArgs e)
    {
        // Focus goes back to App.LastFocusedElement so the keyboard input the user was typing into
        // is not left on this button.
        unmodMenu.MoveStartForward();
        App.LastFocusedElement.Focus();
        e.Handled = true;
    }

    private void Move_Start_Backward_Click(object sender, RoutedEventArgs e)
    {
        unmodMenu.MoveStartBackward();
        App.LastFocusedElement.Focus();
        e.Handled = true;
    }

    public void Expand_Group_Click(object sender, RoutedEventArgs e)
    {
        // The button sits in a Grid whose parent is the event row's ContentControl, and that
        // control's Tag holds the event number. A different row template would make these casts
        // throw.
        ContentControl control = (ContentControl)((Grid)(sender as Button).Parent).Parent;
        int index = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList(), (int)control.Tag);
        // ExpandGroup takes the group row's current DataSet index, not its event number.
        ExpandGroup(index);
        if (App.LastFocusedElement != null)
            App.LastFocusedElement.Focus();
    }

    public void Collapse_Group_Click(object sender, RoutedEventArgs e)
    {
        ContentControl control = (ContentControl)((Grid)(sender as Button).Parent).Parent;
        int index = HelperFunctions.GetIndexFromEventNumber(Context.DataSet.ToList(), (int)control.Tag);
        // CollapseGroup also takes the DataSet index, which is looked up at click time because
        // earlier expansions may have shifted it.
        CollapseGroup(index);
        if (App.LastFocusedElement != null)
            App.LastFocusedElement.Focus();
    }

    public void DXF_SVG_Preferences_Click(object sender, RoutedEventArgs e)
    {
        DXFSVGSetupMenu();
        e.Handled = true;
    }

    public void DXF_SVG_Preferences_Accept_Click(object sender, RoutedEventArgs e)
    {
        DXFSVGPreferencesAcceptFunction();
        e.Handled = true;
    }
    public void Group_Apply_Presets_Click(object sender, RoutedEventArgs e)
    {
        groupMenu.ApplyPresets();
        e.Handled = true;
    }

    private void Window_State_Changed(object sender, EventArgs e)
    {
        // Focus is restored only on a real state change, such as restore after minimize. lastState
        // is updated on every call, so a repeated notification with the same state does nothing.
        if (lastState != this.WindowState && App.LastFocusedElement != null)
        {
            App.LastFocusedElement.Focus();
        }
        lastState = this.WindowState;
    }
}
}
