/*
 * Builds and starts the main window. The constructor switches the thread to the invariant culture
 * and exits if another process with the same executable name is running. It then creates the
 * shared MainViewModel and hands it to the intersection menu view models, the event list, the
 * navigator and the grapher. Next it restores saved preferences and reopens a job, and last it
 * checks the license. ParseStartup fills StartupInfo from an XML file, using a fixed default for
 * each missing setting; InitSettings must follow it, converting those strings into the view model
 * and setup menus and building the colour brushes. The license checks set the flags that
 * CheckLimitations reads, and ExitFunction offers to save before closing.
 */
using PlasmaInterconStandalone.View;
using PlasmaInterconStandalone.View.EventList;
using PlasmaInterconStandalone.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CLI;
using CncSkinning;
using System.Xml;
using System.Windows.Input;
using netDxf;
using NestingLibPort;
using System.Globalization;
using System.Threading;
using static PlasmaInterconStandalone.Constants;

namespace PlasmaInterconStandalone
{
    public partial class MainWindow : Window
    {
        private readonly Stack<Stack<Data>> clipboard = new Stack<Stack<Data>>();
        public bool mathHelpGraphicsOn = true;
        /// <summary>
        /// Shared placeholder entry; SetupPlaceHolder gives it the Placeholder shape and its
        /// colours, and being readonly the same Data object is kept for the window's lifetime.
        /// </summary>
        private readonly Data Placeholder = new Data();
        /// <summary>
        /// View transform values; they start at scale 1 and pan 50/50 and are overwritten by
        /// grapher.ZoomAll whenever the constructor loads a job, staying at these values when it
        /// opens the file menu instead.
        /// </summary>
        public double scaleFactor = 1, panLeftRight = 50.0, panUpDown = 50.0;
        /// <summary>
        /// Created with the window in every build, but LoadEventList only installs it as eventList
        /// when IsPlasma is set.
        /// </summary>
        private readonly PlasmaInterconStandalone.View.EventList.PlasmaEventList PlasmaEventList = new PlasmaInterconStandalone.View.EventList.PlasmaEventList();
        public Menu subMenu = Menu.Main;

        public MainWindow()
        {
            InitializeComponent();

            CultureInfo customCulture = CultureInfo.CreateSpecificCulture("");

            // Both the formatting culture and the UI resource culture of this thread are replaced
            // before any setting is parsed.
            Thread.CurrentThread.CurrentCulture = customCulture;
            Thread.CurrentThread.CurrentUICulture = customCulture;

            // Runs before the rest of startup, so a duplicate process is killed before it builds
            // any view model or reads the startup file.
            CheckForSecondInstance();
            SetIcon();

            // Hide min screen resolution buttons
            {
                HideButton(EscapeButton);
                HideButton(f11Button);
                HideButton(f12Button);
            }

            // Set size of window
            {
                // WorkArea is the desktop area without the taskbar, so capping MaxHeight and
                // MaxWidth to it keeps a maximised window inside that area.
                this.Height = this.MaxHeight = SystemParameters.WorkArea.Height;
                this.Width = this.MaxWidth = SystemParameters.WorkArea.Width;
                // Only at a display scale of exactly 100 is the master grid pinned to the work
                // area height; at other scales its height is left to layout.
                if (WindowAspectRatio.GetWindowsScale() == 100)
                {
                    this.MasterGrid.Height = SystemParameters.WorkArea.Height;
                }
            }

            // Set context view model
            {
                // The view model is created first because the event list, the intersection menus,
                // the navigator and the grapher below all take it; its DataSet starts empty.
                context = new ViewModel.MainViewModel();
                this.DataContext = this.context;
                context.DataSet = new ObservableCollection<Data>();
            }

            // Set mainWindow to this
            {
                // Stored so other code reaches this instance, including ExitFunction's
                // mainWindow.Close().
                mainWindow = this;
            }

            // Set menu view modals
            {
                setupMenu = new ViewModel.SetupViewModel();
                prefSetupMenu = new ViewModel.PrefSetupViewModel();
                dxfSvgSetupMenu = new ViewModel.DXFSVGPreferencesMenuViewModel();
                // Needs context already set, as it hands it to the plasma event list as its
                // DataContext.
                LoadEventList();
            }

            //Intersection menu init
            {
                // Each intersection and tangent menu receives the same MainViewModel instance.
                triRightMenu = new ViewModel.TriangleRightMenuViewModel(context);
                triOtherMenu = new ViewModel.TriangleOtherMenuViewModel(context);
                tanLineArcMenu = new ViewModel.TangentLineArcMenuViewModel(context);
                tanArcArcMenu = new ViewModel.TangentArcArcMenuViewModel(context);
                tanLineArcArcMenu = new ViewModel.TangentLineArcArcMenuViewModel(context);
                tanArcArcArcMenu = new ViewModel.TangentArcArcArcMenuViewModel(context);
                intersectionLineLineMenu = new ViewModel.IntersectionLineLineMenuViewModel(context);
                intersectionLineArcMenu = new ViewModel.IntersectionLineArcMenuViewModel(context);
                intersectionArcArcMenu = new ViewModel.IntersectionArcArcMenuViewModel(context);
            }

            // Set global vars
            {
                currEvent = -1;
                modifyClicked = false;
            }

            // Set local vars
            {
                newClicked = false;
                dataModified = false;
                lastLoaded = false;
                simpleMessenger = Commands.SimpleMessenger.Instance;
                lastState = this.WindowState;
            }

            // Intitialize navigator
            {
                // The arguments are passed by reference, so the context and the three setup view
                // models must all exist before this line.
                navigator = new Navigator(ref context, ref setupMenu, ref prefSetupMenu, ref dxfSvgSetupMenu);
            }

            // Populate clicklist
            {
                clickList = new List<RoutedEventHandler>();
                // Fills the list created on the line above, so these two lines cannot swap.
                Populate_ClickList();
                // A sorted set keeps selected indices unique and in ascending order.
                selectedData = new SortedSet<int>();
                currMenu = Menu.Main;
            }

            // Set editor
            {
                editor = new UndoRedo();
            }

            // Set grapher
            {
                // ToList copies the data set as it is now, still empty, into a new list; the
                // grapher also gets the context by reference.
                grapher = new Grapher(ref this.context, Context.DataSet.ToList());
            }

            // Set placeholder
            {
                // Reads context.centroidBlueColor and context.Highlight as they are now, before
                // InitSettings further down replaces them with the saved colours.
                SetupPlaceHolder();
            }

            // Initialize or retrieve completed settings
            {
                startup = new StartupInfo();

                // A relative path, so the file is looked for in the process's current working
                // directory.
                string startupPath = @"PlasmaInterconStartupInfo.xml";
                // Fixed default program, loaded when no usable startup file names a last job.
                string ICPpath = @"C:\Plasma Intercon\intercon\Hook.icp";


                // If the startup file exists but fails to parse, the fixed default program is
                // loaded and the saved settings are not applied. In that case the brushes, units
                // and tolerances keep their view model defaults.
                // A last file or default program that is not a job, or ends early, opens the file
                // menu, as a missing one does.
                try
                {
                    if (File.Exists(startupPath))
                    {
                        // Set as soon as the startup file exists, even if parsing it then fails.
                        lastLoaded = true;
                        // On success the saved preferences are applied before the last job is
                        // opened.
                        if (ParseStartup(startupPath))
                        {
                            InitSettings();
                            LoadICP(startup.LastFile);
                        }
                        else
                        {
                            LoadICP(ICPpath);
                            // The default program is recorded as the last file, as in the
                            // no-startup-file branch below.
                            startup.LastFile = ICPpath;
                        }
                        DisplayGraph();
                        // Fits the whole job in view and writes the resulting scale and pan into
                        // the three fields.
                        grapher.ZoomAll(out scaleFactor, out panLeftRight, out panUpDown);
                    }
                    else if (File.Exists(ICPpath))
                    {
                        LoadICP(ICPpath);
                        startup.LastFile = ICPpath;
                        DisplayGraph();
                        grapher.ZoomAll(out scaleFactor, out panLeftRight, out panUpDown);
                    }
                    else
                    {
                        // Neither file exists, so nothing is loaded and the user picks a file.
                        FileMenu();
                    }
                }
                catch (Exception e) when (e is InvalidDataException || e is EndOfStreamException)
                {
                    FileMenu();
                }

                // A job that was loaded opens in the main menu, as after File → Load. A load that
                // failed has opened the file menu instead.
                if (currMenu == Menu.Main)
                {
                    MainMenuShow();
                }
            }

            //check for skinning file
            CheckLicenseType();
        }

        private void SetIcon()
        {
            // Reads an SVG embedded in the assembly under a fixed resource name and turns it into
            // the menu grid's image with Svg2Xaml.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PlasmaInterconStandalone.img.plasma_icon.svg");
            MenuGridIcon.Source = Svg2Xaml.SvgReader.Load(stream);
        }

        private void CheckForSecondInstance()
        {
            // Counts running processes named like the entry assembly's file without its extension;
            // this process is one of them, so a count above one means another copy runs, and the
            // newly started process kills itself while the earlier one keeps running.
            if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)).Count() > 1)
            {
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Styles the shared placeholder with the current background and highlight brushes and
        /// marks it as a Placeholder shape.
        /// </summary>
        private void SetupPlaceHolder()
        {
            Placeholder.FontColor = context.centroidBlueColor;
            Placeholder.BackgroundColor = context.Highlight;
            Placeholder.Type = Data.Shape.Placeholder;
        }

        private void LoadEventList()
        {
            // Should only get called on initialization
            if (IsPlasma)
            {
                // The event list binds to the same MainViewModel as the window.
                PlasmaEventList.DataContext = context;
                eventList = PlasmaEventList;
            }
            else if (IsMill)
            {
            }
            else if (IsRouter)
            {
            }
            else if (IsLathe)
            {
            }
            // Adds whichever control eventList holds to the grid; only the plasma branch assigns
            // one here.
            EventListGrid.Children.Add(eventList);
        }

        /// <summary>
        /// Loads parameters to view previous file and program settings
        /// </summary>
        /// <returns> A bool indicating success </returns>
        private bool ParseStartup(string path)
        {
            // A startup file has a root element whose first Setup child holds one element per
            // setting; only the recent-file entries are required, every other setting has a
            // fallback.
            XmlDocument doc = new XmlDocument();
            XmlNodeList nodelist = null;
            try
            {
                // A missing file or one that is not well-formed XML throws here and is turned into
                // a false result by the catch below.
                doc.Load(path);
                // Only direct Setup children of the root are selected and only the first is read;
                // with none, nodelist[0] is null and the next access throws.
                nodelist = doc.DocumentElement.SelectNodes("Setup");

                // Reads Last0 up to Last(n−1), n being the length of Last20; if any is missing,
                // SelectSingleNode returns null and reading InnerText throws, giving false.
                // Entries read before the missing one stay in Last20.
                for (int i = 0; i < context.Last20.Length; ++i)
                {
                    context.Last20[i] = nodelist[0].SelectSingleNode("Last" + i).InnerText;
                }

                StripFileNameLast20();
            }
            catch
            {
                // Any failure here, whatever the exception, makes the constructor load the default
                // program and skip InitSettings.
                return false;
            }

            // Only notify if startup loaded
            foreach (var item in this.recentMenuBar.Items)
            {
                ((MenuItem)item).GetBindingExpression(MenuItem.HeaderProperty).UpdateTarget();
            }

            try
            {
                // Each setting below follows one pattern: a missing element makes InnerText throw
                // on null and the catch stores the default, while an element that is present but
                // empty stores an empty string rather than the default.
                startup.LastFile = nodelist[0].SelectSingleNode("LastFile").InnerText;
            }
            catch (Exception)
            {
                // With no LastFile element, the first recent file is reopened instead.
                startup.LastFile = context.Last20[0];
            }

            try
            {
                startup.Comments = nodelist[0].SelectSingleNode("Comments").InnerText;
            }
            catch (Exception)
            {
                // Comments and DetailedPrintout are kept as the strings "Enabled" and "Disabled"
                // and passed to the view model unchanged.
                startup.Comments = "Enabled";
            }

            try
            {
                startup.DetailedPrintout = nodelist[0].SelectSingleNode("DetailedPrintout").InnerText;
            }
            catch (Exception)
            {
                startup.DetailedPrintout = "Disabled";
            }

            try
            {
                startup.KerfWidth = nodelist[0].SelectSingleNode("KerfWidth").InnerText;
            }
            catch (Exception)
            {
                // Numeric settings stay strings here and are converted in InitSettings, so a
                // stored value has to be a number in invariant form, such as 0.060.
                startup.KerfWidth = "0.060";
            }

            try
            {
                startup.ModalLinear = nodelist[0].SelectSingleNode("ModalLinear").InnerText;
            }
            catch (Exception)
            {
                // ModalLinear and ModalArc use "Yes" and "No"; InitSettings switches the modal
                // modes on only for an exact "Yes".
                startup.ModalLinear = "No";
            }

            try
            {
                startup.ModalArc = nodelist[0].SelectSingleNode("ModalArc").InnerText;
            }
            catch (Exception)
            {
                startup.ModalArc = "No";
            }

            // Axis
            try
            {
                startup.RotaryAxis = nodelist[0].SelectSingleNode("RotaryAxis").InnerText;
            }
            catch (Exception)
            {
                startup.RotaryAxis = "No";
            }

            try
            {
                startup.RotaryAxisLetter = nodelist[0].SelectSingleNode("RotaryAxisLetter").InnerText;
            }
            catch (Exception)
            {
                startup.RotaryAxisLetter = "A";
            }

            try
            {
                startup.DecimalAccuracy = nodelist[0].SelectSingleNode("DecimalAccuracy").InnerText;
            }
            catch (Exception)
            {
                // An accuracy of 4 also selects the ".0000" display pattern in InitSettings.
                startup.DecimalAccuracy = "4";
            }

            try
            {
                // The element is named DROUnits and the next one MachineUnits, which differ from
                // the property names; the file must use these element names exactly.
                startup.UnitsDRO = nodelist[0].SelectSingleNode("DROUnits").InnerText;
            }
            catch (Exception)
            {
                startup.UnitsDRO = "Inches";
            }

            try
            {
                startup.UnitsMachine = nodelist[0].SelectSingleNode("MachineUnits").InnerText;
            }
            catch (Exception)
            {
                startup.UnitsMachine = "Inches";
            }

            try
            {
                // Read from the element LeadInOutCenterDia, whose name differs from the property.
                startup.LeadInOutFromCenterDia = nodelist[0].SelectSingleNode("LeadInOutCenterDia").InnerText;
            }
            catch (Exception)
            {
                startup.LeadInOutFromCenterDia = "0.250";
            }

            try
            {
                startup.DXFGapTolerance = nodelist[0].SelectSingleNode("DXFGapTolerance").InnerText;
            }
            catch (Exception)
            {
                startup.DXFGapTolerance = "0.01";
            }

            try
            {
                startup.DXFGapToleranceLowerBound = nodelist[0].SelectSingleNode("DXFGapToleranceLowerBound").InnerText;
            }
            catch (Exception)
            {
                startup.DXFGapToleranceLowerBound = "0.001";
            }

            try
            {
                startup.SVGBezierCurveTolerance = nodelist[0].SelectSingleNode("SVGBezierCurveTolerance").InnerText;
            }
            catch (Exception)
            {
                startup.SVGBezierCurveTolerance = "0.01";
            }

            try
            {
                startup.NestRotation = nodelist[0].SelectSingleNode("NestRotation").InnerText;
            }
            catch (Exception)
            {
                // InitSettings parses the rotation as a double and the iteration count as an
                // integer.
                startup.NestRotation = "90";
            }

            try
            {
                startup.NestIterations = nodelist[0].SelectSingleNode("NestIterations").InnerText;
            }
            catch (Exception)
            {
                startup.NestIterations = "2";
            }

            try
            {
                startup.CutterCompLookAhead = nodelist[0].SelectSingleNode("CutterCompLookAhead").InnerText;
            }
            catch (Exception)
            {
                startup.CutterCompLookAhead = "99";
            }

            try
            {
                startup.CutterCompGapTolerance = nodelist[0].SelectSingleNode("CutterCompGapTolerance").InnerText;
            }
            catch (Exception)
            {
                startup.CutterCompGapTolerance = "0.0001";
            }

            try
            {
                startup.InvertYAxis = nodelist[0].SelectSingleNode("InvertYAxis").InnerText;
            }
            catch (Exception)
            {
                // This fallback also writes context.InvertYAxis directly; InitSettings copies
                // startup.InvertYAxis into context again when it runs.
                startup.InvertYAxis = context.InvertYAxis = "No";
            }

            try
            {
                startup.InvertXAxis = nodelist[0].SelectSingleNode("InvertXAxis").InnerText;
            }
            catch (Exception)
            {
                startup.InvertXAxis = "No";
            }

            try
            {
                startup.BackgroundCol = nodelist[0].SelectSingleNode("BackgroundColor").InnerText;
            }
            catch (Exception)
            {
                // The colour defaults have the form SaveStartup writes, Color.ToString()'s
                // "#AARRGGBB", which ColorConverter in InitSettings reads and from which the
                // Substring(3) calls there take the six RRGGBB digits for the setup menu.
                startup.BackgroundCol = "#FF071F31";
            }

            try
            {
                startup.BodyTextCol = nodelist[0].SelectSingleNode("BodyColor").InnerText;
            }
            catch
            {
                startup.BodyTextCol = "#FFFFFFFF";
            }

            try
            {
                startup.HeadlineCol = nodelist[0].SelectSingleNode("HeadlineColor").InnerText;
            }
            catch (Exception)
            {
                startup.HeadlineCol = "#FFFFF200";
            }

            try
            {
                startup.FunctionKeyBackground = nodelist[0].SelectSingleNode("FunctionKeyBackgroundColor").InnerText;
            }
            catch (Exception)
            {
                startup.FunctionKeyBackground = "#FF071F31";
            }

            try
            {
                startup.FunctionKeyOutline = nodelist[0].SelectSingleNode("FunctionKeyOutlineColor").InnerText;
            }
            catch (Exception)
            {
                startup.FunctionKeyOutline = "#FFF9F07B";
            }

            try
            {
                startup.GraphBackgroundCol = nodelist[0].SelectSingleNode("GraphBackgroundColor").InnerText;
            }
            catch (Exception)
            {
                startup.GraphBackgroundCol = "#FF000000";
            }

            try
            {
                startup.GraphScalesCol = nodelist[0].SelectSingleNode("GraphScalesColor").InnerText;
            }
            catch (Exception)
            {
                startup.GraphScalesCol = "#FFFFFFFF";
            }

            try
            {
                startup.GraphTHCOnCol = nodelist[0].SelectSingleNode("GraphTHCOnColor").InnerText;
            }
            catch (Exception)
            {
                startup.GraphTHCOnCol = "#FFFFF200";
            }

            try
            {
                startup.GraphTHCOffCol = nodelist[0].SelectSingleNode("GraphTHCOffColor").InnerText;
            }
            catch (Exception)
            {
                startup.GraphTHCOffCol = "#FF00AEEF";
            }

            try
            {
                startup.GraphCrossHairCol = nodelist[0].SelectSingleNode("GraphCrossHairColor").InnerText;
            }
            catch (Exception)
            {
                startup.GraphCrossHairCol = "#FFFF0000";
            }

            try
            {
                startup.GraphRapidCol = nodelist[0].SelectSingleNode("GraphRapidColor").InnerText;
            }
            catch (Exception)
            {
                startup.GraphRapidCol = "#FFD2232A";
            }

            try
            {
                startup.GraphHighlightCol = nodelist[0].SelectSingleNode("GraphHighlightColor").InnerText;
            }
            catch (Exception)
            {
                startup.GraphHighlightCol = "#FF0099FF";
            }

            try
            {
                startup.GraphHoverCol = nodelist[0].SelectSingleNode("GraphHoverColor").InnerText;
            }
            catch (Exception)
            {
                startup.GraphHoverCol = "#FFFFFFFF";
            }

            try
            {
                startup.DivLinesCol = nodelist[0].SelectSingleNode("DivisionLineColor").InnerText;
            }
            catch (Exception)
            {
                startup.DivLinesCol = "#FFB1C0C9";
            }

            try
            {
                // The HighlightText element fills HighlightCol, which InitSettings turns into the
                // context.Highlight brush.
                startup.HighlightCol = nodelist[0].SelectSingleNode("HighlightText").InnerText;
            }
            catch (Exception)
            {
                startup.HighlightCol = "#FFB1C0C9";
            }

            try
            {
                startup.DXFLeadType = nodelist[0].SelectSingleNode("DXFLeadType").InnerText;
            }
            catch (Exception)
            {
                // Lead type and direction stay text here; InitSettings passes them to
                // StringToLeadType and StringToDirection.
                startup.DXFLeadType = "None";
            }

            try
            {
                startup.DXFLeadDir = nodelist[0].SelectSingleNode("DXFLeadDir").InnerText;
            }
            catch (Exception)
            {
                startup.DXFLeadDir = "CCW";
            }

            try
            {
                startup.DXFLeadInLength = nodelist[0].SelectSingleNode("DXFLeadInLength").InnerText;
            }
            catch (Exception)
            {
                startup.DXFLeadInLength = "0";
            }

            try
            {
                startup.DXFLeadOutLength = nodelist[0].SelectSingleNode("DXFLeadOutLength").InnerText;
            }
            catch (Exception)
            {
                startup.DXFLeadOutLength = "0";
            }

            try
            {
                startup.DXFAutoAssignKerf = nodelist[0].SelectSingleNode("DXFAutoAssignKerf").InnerText;
            }
            catch (Exception)
            {
                // Both DXF flags default to "false", but InitSettings sets them true only for the
                // exact text "Yes", so "false", "true" or a missing element all give false.
                startup.DXFAutoAssignKerf = "false";
            }

            try
            {
                startup.DXFApplyOnImport = nodelist[0].SelectSingleNode("DXFApplyOnImport").InnerText;
            }
            catch (Exception)
            {
                startup.DXFApplyOnImport = "false";
            }

            // Reaching here means the recent list was read; every other setting holds either its
            // stored text or its default.
            return true;
        }

        private void InitSettings()
        {
            // The parsed strings go into the view model first; the setup menus below are then
            // filled from context, so context is the one source for both.
            context.CommentGen = startup.Comments;
            context.DetailedPrintout = startup.DetailedPrintout;
            // Under the invariant culture set in the constructor, "0.060" converts to 0.06.
            context.KerfWidth = Convert.ToDouble(startup.KerfWidth);
            context.ModalLinear = startup.ModalLinear;
            context.ModalArc = startup.ModalArc;
            context.RotaryAxis = startup.RotaryAxis;
            context.RotaryAxisLetter = startup.RotaryAxisLetter;
            // "4" converts to 4; the value also picks the display pattern further down.
            context.DecimalAccuracy = Convert.ToInt32(startup.DecimalAccuracy);
            context.DroUnits = startup.UnitsDRO;
            context.MachineUnits = startup.UnitsMachine;
            context.LeadInOutFromCenterDia = Convert.ToDouble(startup.LeadInOutFromCenterDia);
            context.DXFGapTolerance = Convert.ToDouble(startup.DXFGapTolerance);
            context.DXFGapToleranceLowerBound = Convert.ToDouble(startup.DXFGapToleranceLowerBound);
            context.SVGBezierCurveTolerance = Convert.ToDouble(startup.SVGBezierCurveTolerance);
            context.NestRotation = Convert.ToDouble(startup.NestRotation);
            context.NestIterations = Convert.ToInt32(startup.NestIterations);
            context.CutterCompLookAhead = Convert.ToInt32(startup.CutterCompLookAhead);
            context.CutterCompGapTolerance = Convert.ToDouble(startup.CutterCompGapTolerance);
            context.DXFLeadType = StringToLeadType(startup.DXFLeadType);
            context.DXFLeadDir = StringToDirection(startup.DXFLeadDir);
            context.DXFLeadInLength = Convert.ToDouble(startup.DXFLeadInLength);
            context.DXFLeadOutLength = Convert.ToDouble(startup.DXFLeadOutLength);
            context.DXFAutoAssignKerf = startup.DXFAutoAssignKerf == "Yes";
            context.DXFApplyOnImport = startup.DXFApplyOnImport == "Yes";
            context.InvertYAxis = startup.InvertYAxis;
            context.InvertXAxis = startup.InvertXAxis;

            // Only switches the modal modes on; "No" leaves modalLinearMode and modalArcMode as
            // they already were.
            if (context.ModalLinear.Equals("Yes"))
            {
                modalLinearMode = true;
            }

            if (context.ModalArc.Equals("Yes"))
            {
                modalArcMode = true;
            }

            prefSetupMenu.CommentGen = context.CommentGen;
            prefSetupMenu.DetailedPrintout = context.DetailedPrintout;
            prefSetupMenu.KerfWidth = context.KerfWidth;
            prefSetupMenu.ModalLinear = context.ModalLinear;
            prefSetupMenu.ModalArc = context.ModalArc;
            prefSetupMenu.RotaryAxis = context.RotaryAxis;
            prefSetupMenu.RotaryAxisLetter = context.RotaryAxisLetter;
            // The preferences menu and the DXF/SVG menu get the same decimal accuracy from one
            // assignment.
            dxfSvgSetupMenu.DecimalAccuracy = prefSetupMenu.DecimalAccuracy = context.DecimalAccuracy;
            prefSetupMenu.DroUnits = context.DroUnits;
            prefSetupMenu.MachineUnits = context.MachineUnits;
            prefSetupMenu.LeadInOutFromCenterDia = context.LeadInOutFromCenterDia;
            prefSetupMenu.DXFGapTolerance = context.DXFGapTolerance;
            prefSetupMenu.DXFGapToleranceLowerBound = context.DXFGapToleranceLowerBound;
            prefSetupMenu.SVGBezierCurveTolerance = context.SVGBezierCurveTolerance;
            prefSetupMenu.NestRotation = context.NestRotation;
            prefSetupMenu.NestIterations = context.NestIterations;
            prefSetupMenu.CutterCompLookAhead = context.CutterCompLookAhead;
            prefSetupMenu.CutterCompGapTolerance = context.CutterCompGapTolerance;
            prefSetupMenu.InvertYAxis = context.InvertYAxis;
            prefSetupMenu.InvertXAxis = context.InvertXAxis;

            // Maps accuracy to a display pattern: 4 gives ".0000", 3 gives ".000", and any other
            // value, such as 2 or 5, gives ".00".
            if (context.DecimalAccuracy == 4)
            {
                prefSetupMenu.DecPlaceAcc = ".0000";
            }
            else if (context.DecimalAccuracy == 3)
            {
                prefSetupMenu.DecPlaceAcc = ".000";
            }
            else
            {
                prefSetupMenu.DecPlaceAcc = ".00";
            }

            dxfSvgSetupMenu.DXFLeadType = context.DXFLeadType;
            dxfSvgSetupMenu.DXFLeadDir = context.DXFLeadDir;
            dxfSvgSetupMenu.DXFLeadInLength = context.DXFLeadInLength;
            dxfSvgSetupMenu.DXFLeadOutLength = context.DXFLeadOutLength;
            dxfSvgSetupMenu.DXFAutoAssignKerf = context.DXFAutoAssignKerf;
            dxfSvgSetupMenu.DXFApplyOnImport = context.DXFApplyOnImport;


            // Each colour string such as "#FF071F31" is parsed by ColorConverter into a Color and
            // wrapped in a new SolidColorBrush, replacing the view model's default brush.
            context.centroidBlueColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.BackgroundCol));
            context.centroidYellowColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.HeadlineCol));
            context.centroidWhiteColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.BodyTextCol));
            context.FunctionBlueColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.FunctionKeyBackground));
            context.FunctionBorderColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.FunctionKeyOutline));
            context.GraphBack = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.GraphBackgroundCol));
            context.GraphScales = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.GraphScalesCol));
            context.GraphTHCOn = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.GraphTHCOnCol));
            context.GraphTHCOff = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.GraphTHCOffCol));
            context.GraphCrossHair = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.GraphCrossHairCol));
            context.GraphRapid = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.GraphRapidCol));
            context.GraphHighlight = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.GraphHighlightCol));
            context.GraphHover = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.GraphHoverCol));
            context.DivLines = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.DivLinesCol));
            context.Highlight = new SolidColorBrush((Color)ColorConverter.ConvertFromString(startup.HighlightCol));

            //set settings setup colors
            setupMenu.centroidBlueColor = context.centroidBlueColor;
            // The three setup menus get the same brush objects that the view model now holds.
            setupMenu.centroidYellowColor = context.centroidYellowColor;
            setupMenu.centroidWhiteColor = context.centroidWhiteColor;
            prefSetupMenu.centroidBlueColor = context.centroidBlueColor;
            prefSetupMenu.centroidYellowColor = context.centroidYellowColor;
            prefSetupMenu.centroidWhiteColor = context.centroidWhiteColor;
            dxfSvgSetupMenu.centroidBlueColor = context.centroidBlueColor;
            dxfSvgSetupMenu.centroidWhiteColor = context.centroidWhiteColor;
            dxfSvgSetupMenu.centroidYellowColor = context.centroidYellowColor;
            // Substring(3, Length − 3) drops the "#" and the two alpha digits, for example
            // "#FF071F31" becomes "071F31".
            setupMenu.BackColor = startup.BackgroundCol.Substring(3, startup.BackgroundCol.Length - 3);
            setupMenu.HeadlineColor = startup.HeadlineCol.Substring(3, startup.HeadlineCol.Length - 3);
            setupMenu.BodyColor = startup.BodyTextCol.Substring(3, startup.BodyTextCol.Length - 3);
            setupMenu.GraphBackColor = startup.GraphBackgroundCol.Substring(3, startup.GraphBackgroundCol.Length - 3);
            setupMenu.GraphScalesColor = startup.GraphScalesCol.Substring(3, startup.GraphScalesCol.Length - 3);
            setupMenu.GraphTHCOnColor = startup.GraphTHCOnCol.Substring(3, startup.GraphTHCOnCol.Length - 3);
            setupMenu.GraphTHCOffColor = startup.GraphTHCOffCol.Substring(3, startup.GraphTHCOffCol.Length - 3);
            setupMenu.GraphCrossHairColor = startup.GraphCrossHairCol.Substring(3, startup.GraphCrossHairCol.Length - 3);
            setupMenu.GraphRapidColor = startup.GraphRapidCol.Substring(3, startup.GraphRapidCol.Length - 3);
            setupMenu.GraphHighlightColor = startup.GraphHighlightCol.Substring(3, startup.GraphHighlightCol.Length - 3);
            setupMenu.GraphHoverColor = startup.GraphHoverCol.Substring(3, startup.GraphHoverCol.Length - 3);
            setupMenu.FuncBackColor = startup.FunctionKeyBackground.Substring(3, startup.FunctionKeyBackground.Length - 3);
            setupMenu.FuncBordColor = startup.FunctionKeyOutline.Substring(3, startup.FunctionKeyOutline.Length - 3);
            setupMenu.DivLinesColor = startup.DivLinesCol.Substring(3, startup.DivLinesCol.Length - 3);
            setupMenu.HighlightColor = startup.HighlightCol.Substring(3, startup.HighlightCol.Length - 3);

            // Runs last, after every setting and brush above has been assigned to context.
            UpdateDataSetSettings();
        }

        /// <summary>
        /// Registers the main window to the aspect ration singleton
        /// </summary>
        /// <param name="sender"> MainWindow </param>
        /// <param name="e"> SourceInit </param>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // The cast needs the event's sender to be a Window, which holds when this handler is
            // attached to the window itself.
            WindowAspectRatio.Register((Window)sender);
        }

        //checks license type  check skiining.dll file or centroid_key
        private void CheckLicenseType()
        {
            // When the static checking flag is set the whole check is skipped and the license
            // flags stay as they were.
            if (MainWindow.checking == true)
                return;
            // default gives the enum's zero value until GetUnlockVersion fills it.
            Skinning.Sys.UnlockVersions unlock = default;
            if (m_skin.IsConstructed())
            {
                m_skin.system.GetUnlockVersion(ref unlock);
                // The keylok flag is cleared before the switch; the Free, Pro and Ultimate cases
                // each set exactly one license flag and the About text.
                centroid_keylok = false;
                switch (unlock)
                {
                    case Skinning.Sys.UnlockVersions.Free:
                        free_license = true;
                        pro_license = false;
                        ultimate_license = false;
                        context.AboutLicense = "Free License - 20 Events";
                        break;
                    case Skinning.Sys.UnlockVersions.Pro:
                        free_license = false;
                        pro_license = true;
                        ultimate_license = false;
                        context.AboutLicense = "Pro License - Unlimited Events";
                        break;
                    case Skinning.Sys.UnlockVersions.Ultimate:
                        free_license = false;
                        pro_license = false;
                        ultimate_license = true;
                        context.AboutLicense = "Ultimate License - Unlimited Events";
                        break;
                    default:
                        // Any other unlock value falls back to the hardware key check.
                        CheckKeylok();
                        break;
                }
            }
            else
            {
                // Without a constructed skinning object, only the hardware key decides the
                // license.
                CheckKeylok();
            }
        }
        private void CheckKeylok()
        {
            // Any exception from the key interface is swallowed, leaving every flag and the About
            // text as they were before the call.
            try
            {
                // An attached key enables unlimited events and clears the other flags; otherwise
                // the free license applies.
                if (new KeylokInterface().IsKeylokKeyAttached())
                {
                    centroid_keylok = true;
                    free_license = false;
                    pro_license = false;
                    ultimate_license = false;
                    context.AboutLicense = "Keylok Key - Unlimited Events";
                }
                else
                {
                    centroid_keylok = false;
                    free_license = true;
                    pro_license = false;
                    ultimate_license = false;
                    context.AboutLicense = "Free License - 20 Events";
                }
            }
            catch { }
        }
        private bool CheckLimitations()
        {
            // Flags are tested in the order keylok, Ultimate, Pro, Free, so the first one set
            // decides; with none set the method returns false without a message.
            if (centroid_keylok == true)
            {
                return true;
            }
            else if (ultimate_license == true)
            {
                return true;
            }
            else if (pro_license == true)
            {
                return true;
            }
            else if (free_license == true)
            {
                // For the free license the event total must be below 22: 21 events pass, while 22
                // or more show the message and return false.
                if (totalNumOfEvents < 22)
                {
                    return true;
                }
                else
                {
                    PlasmaInterconStandalone.MessageBox.RYOMessageBox ryo = new PlasmaInterconStandalone.MessageBox.RYOMessageBox("Too many events for free license", 0);
                    ryo.ShowDialog();
                    return false;
                }
            }
            else
            {
                return false;
            }

        }

        #region UI EVENT METHODS
        private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void OnMaximizeRestoreButtonClick(object sender, RoutedEventArgs e)
        {
            // Toggles the state and swaps the two buttons so only one shows: when maximised the
            // restore button is visible, when normal the maximise button is.
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
                this.maximizeButton.Visibility = Visibility.Visible;
                this.restoreButton.Visibility = Visibility.Hidden;
            }
            else
            {
                this.WindowState = WindowState.Maximized;
                this.restoreButton.Visibility = Visibility.Visible;
                this.maximizeButton.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        /// <summary>
        /// Asks to save only when dataModified is set; an unmodified job closes straight after
        /// teach mode is closed.
        /// </summary>
        private void ExitFunction()
        {
            //save needed
            if (dataModified)
            {
                SaveDialog.SaveDialogWindow dialog = new SaveDialog.SaveDialogWindow(ref context, SaveDialog.SaveDialogWindow.DialogType.Exit);
                // ShowDialog blocks until the dialog closes, so Selection is read after the user
                // has chosen.
                dialog.ShowDialog();

                // Open save menu
                if (dialog.Selection.Equals("Save"))
                {
                    // With no sender and no name, SaveAsFunction saves the modified job to the
                    // current file, or asks for a path when the job is new and was never saved.
                    // A save that did not happen, such as a cancelled Save As, stops the exit.
                    SaveAsFunction(null, "");
                    if (dataModified) return;
                }
                else if (dialog.Selection.Equals("Cancel"))
                {
                    return; // escape current chain of switch menu function call
                }
            }
            // Reached with no unsaved changes, after a successful save, or with a selection other
            // than Save or Cancel, which closes without saving; teach mode is closed before the
            // window.
            CloseTeachMode();
            // Closes the window held in the mainWindow field, which the constructor set to this
            // instance.
            mainWindow.Close();
        }
    }
}
