/*
 * Shows a plain-text help for the open menu in the grid that lies over the graph, and clears that
 * grid again. HelpFunction and CloseHelp both call RemoveChildrenFromHelp first and then null the
 * GraphImage source, so anything shown before, text or diagram labels, is gone before the area
 * changes. HelpFunction then adds one TextBlock and makes the area visible, while CloseHelp
 * collapses it. The grid and the visibility flag are reached through MainWindow.mainWindow and its
 * Context, so that window must exist before any of these methods is called. HelpText turns the
 * menu into its text, with a fallback line for menus it does not list.
 */
using System.Windows;
using System.Windows.Controls;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// The help of the menus: a plain text about the open menu, shown in the graph's image area
    /// (GraphImageGrid), which the math help diagrams also use.
    /// </summary>
    public static class Help
    {
        /// <summary>
        /// Shows the help text of the open menu in the image area over the graph.
        /// </summary>
        public static void HelpFunction()
        {
            // The grid, the image and the view model are all read from the one main window; if
            // mainWindow is null this line throws, so help only works once that window is built.
            MainWindow window = MainWindow.mainWindow;
            MainViewModel context = window.Context;

            // Clearing first keeps at most one help TextBlock in the grid, so calling this twice
            // replaces the text rather than stacking a second copy over the first.
            RemoveChildrenFromHelp();
            // The Image element stays in the grid, but with no source it draws nothing, so a
            // diagram shown earlier cannot show through behind the help text.
            window.GraphImage.Source = null;
            // The text is taken from currMenu once, when the block is added; it is not updated if
            // the menu changes while the text is shown. The foreground uses the graph's scale
            // colour, so the text follows the chosen colour scheme.
            window.GraphImageGrid.Children.Add(new TextBlock
            {
                Text = HelpText(window.currMenu),
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(20),
                MaxWidth = 700,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Foreground = context.GraphScales,
                FontFamily = context.fontFam,
                FontSize = context.FontSizeLarge,
                FontWeight = context.fontWeight
            });
            // Visibility is set last, so the area appears only after the old content has been
            // cleared and the new text added.
            context.GraphImageVis = Visibility.Visible;
        }

        /// <summary>
        /// Hides the image area and empties it, whether it shows help or a math help diagram. It
        /// runs on every menu change, so it does nothing when there is nothing to close.
        /// </summary>
        public static void CloseHelp()
        {
            MainWindow window = MainWindow.mainWindow;
            // The same clearing steps as HelpFunction, so a diagram's labels and image are removed
            // as well as help text.
            RemoveChildrenFromHelp();
            window.GraphImage.Source = null;
            // Collapsed rather than Hidden, so the empty area takes no layout space over the
            // graph.
            window.Context.GraphImageVis = Visibility.Collapsed;
        }

        /// <summary>
        /// Removes what was added over the image (help text, diagram labels), keeping the image.
        /// </summary>
        public static void RemoveChildrenFromHelp()
        {
            MainWindow window = MainWindow.mainWindow;
            // This is the grid's live collection: each RemoveAt lowers Count and shifts the later
            // children down by one.
            UIElementCollection children = window.GraphImageGrid.Children;
            // Walking from the end means a removal never moves a child that has not been visited
            // yet. With [GraphImage, A, B], i = 2 removes B, i = 1 removes A and i = 0 keeps the
            // image; a forward walk would remove A at index 1, move B onto index 1 and then skip
            // it.
            for (int i = children.Count - 1; i >= 0; i--)
            {
                // A reference comparison: only the GraphImage element itself is kept, wherever it
                // sits in the collection, and every other child is removed.
                if (children[i] != window.GraphImage)
                {
                    children.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Each text starts with the menu's title, and blank lines ("\n\n") split it into
        /// paragraphs; the TextBlock wraps the long lines to its MaxWidth of 700.
        /// </summary>
        private static string HelpText(MainWindow.Menu menu)
        {
            switch (menu)
            {
                case MainWindow.Menu.None:
                    return "Help\n\nChoose a menu with the function keys; while help is on, each menu shows its help here. Help again hides it.";
                case MainWindow.Menu.Main:
                    return "Main Menu\n\nThe event list is the cutting job, one event a row. File (F1) opens, saves and exports jobs; Modify (F2) edits the selected event; Insert (F3) adds an event after it; Cut (F4), Paste (F5) and Copy (F6) move events; Group (F7) groups events; Graph (F8) shows the drawing; Setup (F9) changes the colours and preferences; POST (F10) writes the G-code program.";
                case MainWindow.Menu.Insert:
                    return "Insert\n\nChoose the event to add: Rapid (F1), Line (F2), Arc (F3), Circle (F4), Rectangle (F5), Repeat (F6), Mirror (F7), Rotate (F8) or Nest (F9); or import a DXF (F10) or SVG (F11) drawing. POST (F12) writes the G-code program.\n\nBack (Esc) returns to the main menu.";
                case MainWindow.Menu.File:
                    return "File\n\nNew (F1) starts a job, Load (F2) opens a saved job (.icp), Save (F3) and Save As (F4) store the job, and Export DXF (F5) writes the drawing as a DXF file.\n\nBack (Esc) returns to the main menu.";
                case MainWindow.Menu.Setup:
                    return "Setup\n\nChange the colours, the preferences or the DXF/SVG preferences. Restore Defaults (F1) puts back the settings the program starts with; Load Preset (F2, F3) and Save Preset (F4, F5) read and store two sets of settings.\n\nAccept (F10) applies the changes; Back (Esc) leaves without them.";
                case MainWindow.Menu.New:
                    return "New File\n\nEnter the file name of the new job.\n\nAccept (F10) starts it; Back (Esc) leaves without it.";
                case MainWindow.Menu.Header:
                    return "Program Header\n\nThe first event of every job: the file name and the job name written at the top of the program.\n\nAccept (F10) stores them; Back (Esc) leaves without them.";
                case MainWindow.Menu.Footer:
                    return "End of Program\n\nThe last event of every job: the program ends here.\n\nAccept (F10) returns to the main menu.";
                case MainWindow.Menu.Rapid:
                    return "Rapid\n\nMoves to a point with the torch off, at rapid speed. Enter the end point as X and Y, or as an angle and a length. Abs Inc (F1) switches between absolute and incremental. The rotary position may be given in degrees, minutes and seconds or in decimal degrees.\n\nAccept (F10) adds the rapid; Back (Esc) leaves without it.";
                case MainWindow.Menu.Line:
                    return "Line\n\nCuts a straight line from the end of the event before it. Enter the end point as X and Y, or as an angle (degrees, counter-clockwise from +X) and a length; the form typed last is used. Abs Inc (F1) switches X and Y between absolute and incremental from the start point. The connecting radius, the lead-in and lead-out lengths, the rotary position (degrees, minutes and seconds, or decimal degrees) and the feedrate override (percent) may be left as they are.\n\nAccept (F10) adds the line; Back (Esc) leaves without it.";
                case MainWindow.Menu.Arc:
                    return "Arc\n\nCuts an arc from the end of the event before it. Fill in enough of the end point, mid point, centre, angle and radius to fix the arc. Abs Inc (F1) switches the points between absolute and incremental.\n\nAccept (F10) adds the arc; Back (Esc) leaves without it.";
                case MainWindow.Menu.CircFrame:
                    return "Circular Frame\n\nCuts a full circle given by its centre and diameter.\n\nAccept (F10) adds the frame; Back (Esc) leaves without it.";
                case MainWindow.Menu.RecFrame:
                    return "Rectangular Frame\n\nCuts a rectangle given by its position, length, width and corner radius.\n\nAccept (F10) adds the frame; Back (Esc) leaves without it.";
                case MainWindow.Menu.Group:
                    return "Group\n\nThe events up to the end of the group are cut with the settings given here: kerf offset, cut direction, feedrate override and the lead-in and lead-out. Apply To chooses which groups they reach; Apply Presets (F7) sets the group to take the DXF/SVG preferences.\n\nAccept (F10) stores the group; Back (Esc) leaves without it.";
                case MainWindow.Menu.GroupEnd:
                    return "End of Group\n\nThe events of the group end here.\n\nAccept (F10) returns to the main menu.";
                case MainWindow.Menu.Repeat:
                    return "Repeat\n\nRepeats a range of events, from the start event to the end event.\n\nAccept (F10) adds the repeat; Back (Esc) leaves without it.";
                case MainWindow.Menu.Rotate:
                    return "Rotate\n\nRepeats a range of events, from the start event to the end event, turned about a centre.\n\nAccept (F10) adds the rotation; Back (Esc) leaves without it.";
                case MainWindow.Menu.Mirror:
                    return "Mirror\n\nRepeats a range of events, from the start event to the end event, mirrored.\n\nAccept (F10) adds the mirror; Back (Esc) leaves without it.";
                case MainWindow.Menu.Nest:
                    return "Nest\n\nPlaces copies of groups on a sheet of the given length and width.\n\nAccept (F10) nests the parts; Back (Esc) leaves without nesting.";
                case MainWindow.Menu.Unmodifiable:
                    return "Imported Shape\n\nA shape imported from a DXF or SVG drawing, cut as one piece. Its points cannot be edited; Move Start Back (F2) and Move Start Forward (F3) choose where the cut starts.\n\nAccept (F10) stores it; Back (Esc) leaves without it.";
                case MainWindow.Menu.LeadInOut:
                    return "Lead In and Lead Out\n\nThe lead-in runs from the pierce point onto the cut, the lead-out off it again: none, an arc, a tangential line or a perpendicular line, of the given length or radius and direction.";
                // Any Menu value without its own case gets this line, so a menu that has no entry
                // above still shows something instead of an empty area.
                default:
                    return "No help is available for this screen.";
            }
        }
    }
}
