/*
 * Holds the state shared by the window and its menus as bindable properties: the event list, file
 * names, setup settings, colours, fonts and axis positions. Each setter stores its value and then
 * calls OnPropertyChanged with the property's own name, so WPF bindings re-read it. No setter
 * compares the old and new values or checks a range, so assigning the same value, or any value at
 * all, still raises the event. The defaults come from the field initializers, which run for every
 * instance, so each derived menu view model begins with its own fresh set of these defaults until
 * something assigns its properties.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The window's view model: the job's events, the file name, the recent files, the settings of
    /// the setup screens and the colours and fonts everything is drawn with. Every menu view model
    /// derives from it. The defaults are those of RestoreDefaultSettings.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty collection rather than null, so bindings and code reading DataSet
        /// have a list to iterate before any job is loaded. Adding or removing events is signalled
        /// by the collection itself, while the DataSet setter only signals that the whole
        /// collection was replaced.
        /// </summary>
        private ObservableCollection<Data> _dataSet = new ObservableCollection<Data>();
        private string _fileName = "";
        /// <summary>
        /// Both arrays start as twenty empty strings made by Enumerable.Repeat. The getters hand
        /// out these same arrays, so writing an element through Last20[i] changes the stored list
        /// without raising PropertyChanged; only assigning a new array raises it.
        /// </summary>
        private string[] _last20 = Enumerable.Repeat("", 20).ToArray();
        private string[] _last20Names = Enumerable.Repeat("", 20).ToArray();
        private string _aboutLicense = "";
        /// <summary>
        /// Hidden keeps the element's layout space while not drawing it, whereas Collapsed, used
        /// for the graph image below, gives up the space as well, so changing one of these defaults
        /// changes the layout around it.
        /// </summary>
        private Visibility _devOptionInUseVis = Visibility.Hidden;
        private Visibility _graphImageVis = Visibility.Collapsed;
        /// <summary>
        /// The three view model slots start null, as reference fields do, until they are assigned
        /// through their properties, so code reading them before then must allow for null.
        /// </summary>
        private MainViewModel _rightSelectedViewModel;
        private MainViewModel _leftSelectedViewModel;
        private MainViewModel _selectedViewModel;
        /// <summary>
        /// These on/off settings are kept as display strings such as "Enabled", "Disabled" and "No"
        /// rather than as bools, and their setters accept any text, so code comparing them must
        /// match the exact spelling and case.
        /// </summary>
        private string _commentGen = "Enabled";
        private string _detailedPrintout = "Disabled";
        /// <summary>
        /// Stored as a plain number; it is not converted when DroUnits or MachineUnits change,
        /// because those setters touch only their own fields.
        /// </summary>
        private double _kerfWidth = 0.06;
        private string _modalLinear = "No";
        private string _modalArc = "No";
        private string _rotaryAxis = "No";
        private string _rotaryAxisLetter = "A";
        /// <summary>
        /// Number of decimals; the setter stores any int as given, with no range check.
        /// </summary>
        private int _decimalAccuracy = 4;
        private string _droUnits = "Inches";
        private string _machineUnits = "Inches";
        private double _leadInOutFromCenterDia = 0.25;
        private double _dXFGapTolerance = 0.01;
        private double _dXFGapToleranceLowerBound = 0.001;
        private double _sVGBezierCurveTolerance = 0.01;
        private double _nestRotation = 90;
        private int _nestIterations = 2;
        private int _cutterCompLookAhead = 99;
        private double _cutterCompGapTolerance = 0.0001;
        private string _invertYAxis = "No";
        private string _invertXAxis = "No";
        private Constants.LeadType _dXFLeadType = Constants.LeadType.None;
        private Constants.Direction _dXFLeadDir = Constants.Direction.Inside;
        /// <summary>
        /// These four have no initializer, so they start at the language defaults: 0 for the two
        /// lengths and false for the two flags.
        /// </summary>
        private double _dXFLeadInLength;
        private double _dXFLeadOutLength;
        private bool _dXFAutoAssignKerf;
        private bool _dXFApplyOnImport;
        /// <summary>
        /// Each brush is built from a "#rrggbb" string through the static Brush helper; the helper
        /// has to be static because a field initializer cannot call an instance member. Every
        /// instance creates its own brush objects, so replacing one through its property affects
        /// only that instance.
        /// </summary>
        private SolidColorBrush _centroidBlueColor = Brush("#071f31");
        private SolidColorBrush _centroidYellowColor = Brush("#fff200");
        private SolidColorBrush _centroidWhiteColor = Brush("#ffffff");
        private SolidColorBrush _functionBlueColor = Brush("#071f31");
        private SolidColorBrush _functionBorderColor = Brush("#f9f07b");
        private SolidColorBrush _graphBack = Brush("#000000");
        private SolidColorBrush _graphTHCOn = Brush("#fff200");
        private SolidColorBrush _graphTHCOff = Brush("#00aeef");
        private SolidColorBrush _graphCrossHair = Brush("#ff0000");
        private SolidColorBrush _graphRapid = Brush("#d2232a");
        private SolidColorBrush _graphScales = Brush("#ffffff");
        private SolidColorBrush _graphHighlight = Brush("#0099ff");
        private SolidColorBrush _graphHover = Brush("#ffffff");
        private SolidColorBrush _divLines = Brush("#b1c0c9");
        private SolidColorBrush _highlight = Brush("#f9f07b");
        /// <summary>
        /// Font families are created by name only; WPF resolves the name when text is drawn and
        /// falls back to another font if the name is not installed, rather than failing here.
        /// </summary>
        private FontFamily _fontFam = new FontFamily("Segoe UI");
        private FontFamily _monoFontFam = new FontFamily("Consolas");
        private FontWeight _fontWeight = FontWeights.Normal;
        private double _fontSizeSmall = 12;
        private double _fontSizeLarge = 16;
        /// <summary>
        /// The axis end positions have no initializer and stay at 0 until assigned.
        /// </summary>
        private double _xAxisX1;
        private double _xAxisX2;
        private double _yAxisY1;
        private double _yAxisY2;

        /// <summary>
        /// Raised by OnPropertyChanged with the changed property's name; WPF bindings subscribe to
        /// it through INotifyPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<Data> DataSet
        {
            get { return _dataSet; }
            set
            {
                // Only the reference is replaced; the old collection is neither cleared nor
                // copied, so code still holding it keeps seeing the old events.
                _dataSet = value;
                OnPropertyChanged("DataSet");
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                OnPropertyChanged("FileName");
            }
        }

        public string[] Last20
        {
            get { return _last20; }
            set
            {
                _last20 = value;
                OnPropertyChanged("Last20");
            }
        }

        public string[] Last20Names
        {
            get { return _last20Names; }
            set
            {
                _last20Names = value;
                OnPropertyChanged("Last20Names");
            }
        }

        public string AboutLicense
        {
            get { return _aboutLicense; }
            set
            {
                _aboutLicense = value;
                OnPropertyChanged("AboutLicense");
            }
        }

        public Visibility DevOptionInUseVis
        {
            get { return _devOptionInUseVis; }
            set
            {
                _devOptionInUseVis = value;
                OnPropertyChanged("DevOptionInUseVis");
            }
        }

        public Visibility GraphImageVis
        {
            get { return _graphImageVis; }
            set
            {
                _graphImageVis = value;
                OnPropertyChanged("GraphImageVis");
            }
        }

        public MainViewModel RightSelectedViewModel
        {
            get { return _rightSelectedViewModel; }
            set
            {
                _rightSelectedViewModel = value;
                OnPropertyChanged("RightSelectedViewModel");
            }
        }

        public MainViewModel LeftSelectedViewModel
        {
            get { return _leftSelectedViewModel; }
            set
            {
                _leftSelectedViewModel = value;
                OnPropertyChanged("LeftSelectedViewModel");
            }
        }

        /// <summary>
        /// Each of the three selected view model slots raises only its own notification, so
        /// assigning one does not refresh bindings to the other two.
        /// </summary>
        public MainViewModel SelectedViewModel
        {
            get { return _selectedViewModel; }
            set
            {
                _selectedViewModel = value;
                OnPropertyChanged("SelectedViewModel");
            }
        }

        public string CommentGen
        {
            get { return _commentGen; }
            set
            {
                _commentGen = value;
                OnPropertyChanged("CommentGen");
            }
        }

        public string DetailedPrintout
        {
            get { return _detailedPrintout; }
            set
            {
                _detailedPrintout = value;
                OnPropertyChanged("DetailedPrintout");
            }
        }

        public double KerfWidth
        {
            get { return _kerfWidth; }
            set
            {
                _kerfWidth = value;
                OnPropertyChanged("KerfWidth");
            }
        }

        public string ModalLinear
        {
            get { return _modalLinear; }
            set
            {
                _modalLinear = value;
                OnPropertyChanged("ModalLinear");
            }
        }

        public string ModalArc
        {
            get { return _modalArc; }
            set
            {
                _modalArc = value;
                OnPropertyChanged("ModalArc");
            }
        }

        public string RotaryAxis
        {
            get { return _rotaryAxis; }
            set
            {
                _rotaryAxis = value;
                OnPropertyChanged("RotaryAxis");
            }
        }

        public string RotaryAxisLetter
        {
            get { return _rotaryAxisLetter; }
            set
            {
                _rotaryAxisLetter = value;
                OnPropertyChanged("RotaryAxisLetter");
            }
        }

        public int DecimalAccuracy
        {
            get { return _decimalAccuracy; }
            set
            {
                _decimalAccuracy = value;
                OnPropertyChanged("DecimalAccuracy");
            }
        }

        public string DroUnits
        {
            get { return _droUnits; }
            set
            {
                _droUnits = value;
                OnPropertyChanged("DroUnits");
            }
        }

        public string MachineUnits
        {
            get { return _machineUnits; }
            set
            {
                _machineUnits = value;
                OnPropertyChanged("MachineUnits");
            }
        }

        public double LeadInOutFromCenterDia
        {
            get { return _leadInOutFromCenterDia; }
            set
            {
                _leadInOutFromCenterDia = value;
                OnPropertyChanged("LeadInOutFromCenterDia");
            }
        }

        public double DXFGapTolerance
        {
            get { return _dXFGapTolerance; }
            set
            {
                _dXFGapTolerance = value;
                OnPropertyChanged("DXFGapTolerance");
            }
        }

        public double DXFGapToleranceLowerBound
        {
            get { return _dXFGapToleranceLowerBound; }
            set
            {
                _dXFGapToleranceLowerBound = value;
                OnPropertyChanged("DXFGapToleranceLowerBound");
            }
        }

        public double SVGBezierCurveTolerance
        {
            get { return _sVGBezierCurveTolerance; }
            set
            {
                _sVGBezierCurveTolerance = value;
                OnPropertyChanged("SVGBezierCurveTolerance");
            }
        }

        public double NestRotation
        {
            get { return _nestRotation; }
            set
            {
                _nestRotation = value;
                OnPropertyChanged("NestRotation");
            }
        }

        public int NestIterations
        {
            get { return _nestIterations; }
            set
            {
                _nestIterations = value;
                OnPropertyChanged("NestIterations");
            }
        }

        public int CutterCompLookAhead
        {
            get { return _cutterCompLookAhead; }
            set
            {
                _cutterCompLookAhead = value;
                OnPropertyChanged("CutterCompLookAhead");
            }
        }

        public double CutterCompGapTolerance
        {
            get { return _cutterCompGapTolerance; }
            set
            {
                _cutterCompGapTolerance = value;
                OnPropertyChanged("CutterCompGapTolerance");
            }
        }

        public string InvertYAxis
        {
            get { return _invertYAxis; }
            set
            {
                _invertYAxis = value;
                OnPropertyChanged("InvertYAxis");
            }
        }

        public string InvertXAxis
        {
            get { return _invertXAxis; }
            set
            {
                _invertXAxis = value;
                OnPropertyChanged("InvertXAxis");
            }
        }

        public Constants.LeadType DXFLeadType
        {
            get { return _dXFLeadType; }
            set
            {
                _dXFLeadType = value;
                OnPropertyChanged("DXFLeadType");
            }
        }

        public Constants.Direction DXFLeadDir
        {
            get { return _dXFLeadDir; }
            set
            {
                _dXFLeadDir = value;
                OnPropertyChanged("DXFLeadDir");
            }
        }

        public double DXFLeadInLength
        {
            get { return _dXFLeadInLength; }
            set
            {
                _dXFLeadInLength = value;
                OnPropertyChanged("DXFLeadInLength");
            }
        }

        public double DXFLeadOutLength
        {
            get { return _dXFLeadOutLength; }
            set
            {
                _dXFLeadOutLength = value;
                OnPropertyChanged("DXFLeadOutLength");
            }
        }

        public bool DXFAutoAssignKerf
        {
            get { return _dXFAutoAssignKerf; }
            set
            {
                _dXFAutoAssignKerf = value;
                OnPropertyChanged("DXFAutoAssignKerf");
            }
        }

        public bool DXFApplyOnImport
        {
            get { return _dXFApplyOnImport; }
            set
            {
                _dXFApplyOnImport = value;
                OnPropertyChanged("DXFApplyOnImport");
            }
        }

        /// <summary>
        /// The names passed to OnPropertyChanged are literal strings that match these lower-case
        /// property names as they stand, such as "centroidBlueColor". Renaming a property without
        /// also changing its string means bindings to the new name are never notified.
        /// </summary>
        public SolidColorBrush centroidBlueColor
        {
            get { return _centroidBlueColor; }
            set
            {
                _centroidBlueColor = value;
                OnPropertyChanged("centroidBlueColor");
            }
        }

        public SolidColorBrush centroidYellowColor
        {
            get { return _centroidYellowColor; }
            set
            {
                _centroidYellowColor = value;
                OnPropertyChanged("centroidYellowColor");
            }
        }

        public SolidColorBrush centroidWhiteColor
        {
            get { return _centroidWhiteColor; }
            set
            {
                _centroidWhiteColor = value;
                OnPropertyChanged("centroidWhiteColor");
            }
        }

        public SolidColorBrush FunctionBlueColor
        {
            get { return _functionBlueColor; }
            set
            {
                _functionBlueColor = value;
                OnPropertyChanged("FunctionBlueColor");
            }
        }

        public SolidColorBrush FunctionBorderColor
        {
            get { return _functionBorderColor; }
            set
            {
                _functionBorderColor = value;
                OnPropertyChanged("FunctionBorderColor");
            }
        }

        public SolidColorBrush GraphBack
        {
            get { return _graphBack; }
            set
            {
                _graphBack = value;
                OnPropertyChanged("GraphBack");
            }
        }

        public SolidColorBrush GraphTHCOn
        {
            get { return _graphTHCOn; }
            set
            {
                _graphTHCOn = value;
                OnPropertyChanged("GraphTHCOn");
            }
        }

        public SolidColorBrush GraphTHCOff
        {
            get { return _graphTHCOff; }
            set
            {
                _graphTHCOff = value;
                OnPropertyChanged("GraphTHCOff");
            }
        }

        public SolidColorBrush GraphCrossHair
        {
            get { return _graphCrossHair; }
            set
            {
                _graphCrossHair = value;
                OnPropertyChanged("GraphCrossHair");
            }
        }

        public SolidColorBrush GraphRapid
        {
            get { return _graphRapid; }
            set
            {
                _graphRapid = value;
                OnPropertyChanged("GraphRapid");
            }
        }

        public SolidColorBrush GraphScales
        {
            get { return _graphScales; }
            set
            {
                _graphScales = value;
                OnPropertyChanged("GraphScales");
            }
        }

        public SolidColorBrush GraphHighlight
        {
            get { return _graphHighlight; }
            set
            {
                _graphHighlight = value;
                OnPropertyChanged("GraphHighlight");
            }
        }

        public SolidColorBrush GraphHover
        {
            get { return _graphHover; }
            set
            {
                _graphHover = value;
                OnPropertyChanged("GraphHover");
            }
        }

        public SolidColorBrush DivLines
        {
            get { return _divLines; }
            set
            {
                _divLines = value;
                OnPropertyChanged("DivLines");
            }
        }

        public SolidColorBrush Highlight
        {
            get { return _highlight; }
            set
            {
                _highlight = value;
                OnPropertyChanged("Highlight");
            }
        }

        public FontFamily fontFam
        {
            get { return _fontFam; }
            set
            {
                _fontFam = value;
                OnPropertyChanged("fontFam");
            }
        }

        public FontFamily MonoFontFam
        {
            get { return _monoFontFam; }
            set
            {
                _monoFontFam = value;
                OnPropertyChanged("MonoFontFam");
            }
        }

        public FontWeight fontWeight
        {
            get { return _fontWeight; }
            set
            {
                _fontWeight = value;
                OnPropertyChanged("fontWeight");
            }
        }

        public double fontSizeSmall
        {
            get { return _fontSizeSmall; }
            set
            {
                _fontSizeSmall = value;
                OnPropertyChanged("fontSizeSmall");
            }
        }

        public double FontSizeLarge
        {
            get { return _fontSizeLarge; }
            set
            {
                _fontSizeLarge = value;
                OnPropertyChanged("FontSizeLarge");
            }
        }

        public double XAxisX1
        {
            get { return _xAxisX1; }
            set
            {
                _xAxisX1 = value;
                OnPropertyChanged("XAxisX1");
            }
        }

        public double XAxisX2
        {
            get { return _xAxisX2; }
            set
            {
                _xAxisX2 = value;
                OnPropertyChanged("XAxisX2");
            }
        }

        public double YAxisY1
        {
            get { return _yAxisY1; }
            set
            {
                _yAxisY1 = value;
                OnPropertyChanged("YAxisY1");
            }
        }

        public double YAxisY2
        {
            get { return _yAxisY2; }
            set
            {
                _yAxisY2 = value;
                OnPropertyChanged("YAxisY2");
            }
        }

        /// <summary>
        /// This public method lets any code raise a notification for any name. The name is not
        /// checked against the class's properties, so a misspelt name raises an event that no
        /// binding listens for.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call reads the handler once and skips the call when nothing is
            // subscribed, so raising a change before any view binds does nothing instead of
            // throwing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The commands of the setup screens can always run.
        /// </summary>
        public bool CanExecuteCommand()
        {
            // No state is consulted, so changes to the settings never make a command that asks
            // this method get a different answer.
            return true;
        }

        /// <summary>
        /// Used by the field initializers above. Each call makes a new brush, so no two fields
        /// share a brush object even when their hex strings are equal, as with the two "#071f31"
        /// fields.
        /// </summary>
        private static SolidColorBrush Brush(string hex)
        {
            // ColorConverter.ConvertFromString parses the text into a boxed Color, which is then
            // cast back to Color. A string it cannot parse throws, and because this runs in field
            // initializers, the exception would surface while the view model is being constructed.
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(hex));
        }
    }
}
