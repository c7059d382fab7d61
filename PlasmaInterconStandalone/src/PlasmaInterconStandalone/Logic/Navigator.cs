/*
 * Every method acts only by setting one of the three area properties of the shared MainViewModel,
 * so opening or closing a menu is a single assignment. The three setup screens are objects passed
 * in once and shown again as they are, so they keep their state between openings. Every event
 * menu, the New screen and the math help menu is built anew on each call, and the previous
 * occupant of that area is dropped. The areas are independent: filling one leaves the other two as
 * they were, so a caller wanting a clean screen must close the others itself.
 */
using System.Collections.Generic;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Opens and closes the menus. Each Load method makes the menu's view model from the data and
    /// puts it in one of the window's three content areas, where MainWindow.xaml's DataTemplate
    /// shows its view: event menus on the right (RightSelectedViewModel), math help on the left
    /// (LeftSelectedViewModel), and the New and setup screens over the event list
    /// (SelectedViewModel). The Close methods empty an area again.
    /// </summary>
    internal class Navigator
    {
        /// <summary>
        /// The view model whose RightSelectedViewModel, LeftSelectedViewModel and SelectedViewModel
        /// properties are the only state any method here touches.
        /// </summary>
        private readonly MainViewModel context;
        /// <summary>
        /// These three are held for the navigator's whole life and handed to SelectedViewModel as
        /// they are, never rebuilt, so reopening a setup screen shows the same instance with its
        /// last values.
        /// </summary>
        private readonly SetupViewModel setup;
        private readonly PrefSetupViewModel prefSetup;
        private readonly DXFSVGPreferencesMenuViewModel dxfSvgSetup;

        /// <summary>
        /// The ref parameters are read only here: the fields keep the objects passed in, so
        /// assigning a new object to the caller's variable afterwards does not reach this
        /// navigator.
        /// </summary>
        public Navigator(ref MainViewModel context, ref SetupViewModel setup, ref PrefSetupViewModel prefSetup, ref DXFSVGPreferencesMenuViewModel dxfSvgSetup)
        {
            this.context = context;
            this.setup = setup;
            this.prefSetup = prefSetup;
            this.dxfSvgSetup = dxfSvgSetup;
        }

        /// <summary>
        /// Setting an area to null empties it; no method is called on the view model that leaves.
        /// </summary>
        public void CloseRightView()
        {
            context.RightSelectedViewModel = null;
        }

        public void CloseLeftView()
        {
            context.LeftSelectedViewModel = null;
        }

        public void CloseSelectedViewModel()
        {
            context.SelectedViewModel = null;
        }

        /// <summary>
        /// Unlike the other right-hand menus, the insert menu is built with no context or data and
        /// is not returned.
        /// </summary>
        public void LoadInsertMenu()
        {
            context.RightSelectedViewModel = new InsertMenuViewModel();
        }

        /// <summary>
        /// The setup, preference, DXF/SVG and New screens all share SelectedViewModel, so opening
        /// one replaces whichever of them was showing.
        /// </summary>
        public void LoadSetupViewModel()
        {
            context.SelectedViewModel = setup;
        }

        public void LoadPrefSetupViewModel()
        {
            context.SelectedViewModel = prefSetup;
        }

        public void LoadDXFSVGPreferencesViewModel()
        {
            context.SelectedViewModel = dxfSvgSetup;
        }

        /// <summary>
        /// Each call builds a fresh menu from data and currEvent and replaces whatever the right
        /// area held; the menu is returned so the caller can keep working with it. modify is passed
        /// through unchanged and is false unless given.
        /// </summary>
        public RapidMenuViewModel LoadRapidMenuViewModel(List<Data> data, int currEvent, bool modify = false)
        {
            RapidMenuViewModel menu = new RapidMenuViewModel(context, data, currEvent, modify);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        public LineMenuViewModel LoadLineMenuViewModel(List<Data> data, int currEvent, bool modify = false)
        {
            LineMenuViewModel menu = new LineMenuViewModel(context, data, currEvent, modify);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        public ArcMenuViewModel LoadArcMenuViewModel(List<Data> data, int currEvent, bool modify = false)
        {
            ArcMenuViewModel menu = new ArcMenuViewModel(context, data, currEvent, modify);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        public CircFrameViewModel LoadCircFrameViewModel(List<Data> data, int currEvent, bool modify = false)
        {
            CircFrameViewModel menu = new CircFrameViewModel(context, data, currEvent, modify);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        public RecFrameViewModel LoadRecFrameViewModel(List<Data> data, int currEvent, bool modify = false)
        {
            RecFrameViewModel menu = new RecFrameViewModel(context, data, currEvent, modify);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        public NewMenuViewModel LoadNewMenuViewModel()
        {
            NewMenuViewModel menu = new NewMenuViewModel(context);
            context.SelectedViewModel = menu;
            return menu;
        }

        public HeaderMenuViewModel LoadHeaderMenuViewModel(List<Data> data)
        {
            HeaderMenuViewModel menu = new HeaderMenuViewModel(context, data);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        public void LoadEndProgViewModel(List<Data> data, int currEvent)
        {
            context.RightSelectedViewModel = new EndProgViewModel();
        }

        public void LoadGroupEndViewModel(List<Data> data, int currEvent)
        {
            context.RightSelectedViewModel = new GroupEndViewModel();
        }

        public GroupMenuViewModel LoadGroupMenuViewModel(List<Data> data, int currEvent)
        {
            GroupMenuViewModel menu = new GroupMenuViewModel(context, data, currEvent);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        /// <summary>
        /// Here modify has no default, so callers of the repeat, rotate, mirror and nesting menus
        /// must always state it.
        /// </summary>
        public RepeatMenuViewModel LoadRepeatMenu(List<Data> data, int currEvent, bool modify)
        {
            RepeatMenuViewModel menu = new RepeatMenuViewModel(context, data, currEvent, modify);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        public RotateMenuViewModel LoadRotateMenu(List<Data> data, int currEvent, bool modify)
        {
            RotateMenuViewModel menu = new RotateMenuViewModel(context, data, currEvent, modify);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        public MirrorMenuViewModel LoadMirrorMenu(List<Data> data, int currEvent, bool modify)
        {
            MirrorMenuViewModel menu = new MirrorMenuViewModel(context, data, currEvent, modify);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        public NestingMenuViewModel LoadNestingMenuViewModel(List<Data> data, int currEvent, bool modify)
        {
            NestingMenuViewModel menu = new NestingMenuViewModel(context, data, currEvent, modify);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        public UnmodifiableMenuViewModel LoadUnmodifiableMenuViewModel(List<Data> data, int currEvent)
        {
            UnmodifiableMenuViewModel menu = new UnmodifiableMenuViewModel(context, data, currEvent);
            context.RightSelectedViewModel = menu;
            return menu;
        }

        /// <summary>
        /// Only the left area is filled, so math help can stay open beside an event menu on the
        /// right.
        /// </summary>
        public MathHelpMenuViewModel LoadMathHelpMenuViewModel()
        {
            MathHelpMenuViewModel menu = new MathHelpMenuViewModel(context);
            context.LeftSelectedViewModel = menu;
            return menu;
        }
    }
}
