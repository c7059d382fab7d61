using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Navigator.
    /// </summary>
    internal class Navigator
    {
        public Navigator(ref MainViewModel context, ref SetupViewModel setup, ref PrefSetupViewModel prefSetup, ref DXFSVGPreferencesMenuViewModel dxfSvgSetup)
        {
        }

        public void CloseRightView()
        {
            throw new NotImplementedException();
        }

        public void CloseLeftView()
        {
            throw new NotImplementedException();
        }

        public void CloseSelectedViewModel()
        {
            throw new NotImplementedException();
        }

        public void LoadInsertMenu()
        {
            throw new NotImplementedException();
        }

        public void LoadSetupViewModel()
        {
            throw new NotImplementedException();
        }

        public void LoadPrefSetupViewModel()
        {
            throw new NotImplementedException();
        }

        public void LoadDXFSVGPreferencesViewModel()
        {
            throw new NotImplementedException();
        }

        public RapidMenuViewModel LoadRapidMenuViewModel(List<Data> data, int currEvent, bool modify = false)
        {
            throw new NotImplementedException();
        }

        public LineMenuViewModel LoadLineMenuViewModel(List<Data> data, int currEvent, bool modify = false)
        {
            throw new NotImplementedException();
        }

        public ArcMenuViewModel LoadArcMenuViewModel(List<Data> data, int currEvent, bool modify = false)
        {
            throw new NotImplementedException();
        }

        public CircFrameViewModel LoadCircFrameViewModel(List<Data> data, int currEvent, bool modify = false)
        {
            throw new NotImplementedException();
        }

        public RecFrameViewModel LoadRecFrameViewModel(List<Data> data, int currEvent, bool modify = false)
        {
            throw new NotImplementedException();
        }

        public NewMenuViewModel LoadNewMenuViewModel()
        {
            throw new NotImplementedException();
        }

        public HeaderMenuViewModel LoadHeaderMenuViewModel(List<Data> data)
        {
            throw new NotImplementedException();
        }

        public void LoadEndProgViewModel(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public void LoadGroupEndViewModel(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public GroupMenuViewModel LoadGroupMenuViewModel(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public RepeatMenuViewModel LoadRepeatMenu(List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public RotateMenuViewModel LoadRotateMenu(List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public MirrorMenuViewModel LoadMirrorMenu(List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public NestingMenuViewModel LoadNestingMenuViewModel(List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public UnmodifiableMenuViewModel LoadUnmodifiableMenuViewModel(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public MathHelpMenuViewModel LoadMathHelpMenuViewModel()
        {
            throw new NotImplementedException();
        }
    }
}
