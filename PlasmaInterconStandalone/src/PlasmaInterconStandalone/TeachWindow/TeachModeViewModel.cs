using System.ComponentModel;
using CncSkinning;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone.TeachWindow
{
    /// <summary>
    /// The machine position shown in the teach window, read from the control. The X, Y, Z and A
    /// keys copy these values into the field of the open menu.
    /// </summary>
    public class TeachModeViewModel : INotifyPropertyChanged
    {
        private string _xValueScreen = "0";
        private string _yValueScreen = "0";
        private string _zValueScreen = "0";
        private string _aValueScreen = "0";

        public TeachModeViewModel(MainViewModel context)
        {
            Context = context;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The window's view model, whose colours the window is drawn with.
        /// </summary>
        public MainViewModel Context { get; }

        public string XValueScreen
        {
            get { return _xValueScreen; }
            set
            {
                _xValueScreen = value;
                OnPropertyChanged("XValueScreen");
            }
        }

        public string YValueScreen
        {
            get { return _yValueScreen; }
            set
            {
                _yValueScreen = value;
                OnPropertyChanged("YValueScreen");
            }
        }

        public string ZValueScreen
        {
            get { return _zValueScreen; }
            set
            {
                _zValueScreen = value;
                OnPropertyChanged("ZValueScreen");
            }
        }

        public string AValueScreen
        {
            get { return _aValueScreen; }
            set
            {
                _aValueScreen = value;
                OnPropertyChanged("AValueScreen");
            }
        }

        /// <summary>
        /// Reads the machine position from the control and shows it with the job's number of
        /// decimal places.
        /// </summary>
        /// <param name="skin">The connection to the control.</param>
        public void ReadPosition(Skinning skin)
        {
            double[] position = skin.GetMachinePosition();
            XValueScreen = ScreenValue.Format(position[0], Context.DecimalAccuracy);
            YValueScreen = ScreenValue.Format(position[1], Context.DecimalAccuracy);
            ZValueScreen = ScreenValue.Format(position[2], Context.DecimalAccuracy);
            AValueScreen = ScreenValue.Format(position[3], Context.DecimalAccuracy);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
