using System.ComponentModel;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone.MoveOriginWindow
{
    /// <summary>
    /// The values of the Move Origin window: the point picked on the graph as the new origin, and
    /// the point under the mouse as it moves over the graph, both in job coordinates.
    /// </summary>
    public class MoveOriginViewModel : INotifyPropertyChanged
    {
        private string _originPointXScreen = "0";
        private string _originPointYScreen = "0";
        private string _livePointXScreen = "";
        private string _livePointYScreen = "";

        public MoveOriginViewModel(MainViewModel context)
        {
            Context = context;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The window's view model, whose colours the window is drawn with.
        /// </summary>
        public MainViewModel Context { get; }

        public string OriginPointXScreen
        {
            get { return _originPointXScreen; }
            set
            {
                _originPointXScreen = value;
                OnPropertyChanged("OriginPointXScreen");
            }
        }

        public string OriginPointYScreen
        {
            get { return _originPointYScreen; }
            set
            {
                _originPointYScreen = value;
                OnPropertyChanged("OriginPointYScreen");
            }
        }

        public string LivePointXScreen
        {
            get { return _livePointXScreen; }
            set
            {
                _livePointXScreen = value;
                OnPropertyChanged("LivePointXScreen");
            }
        }

        public string LivePointYScreen
        {
            get { return _livePointYScreen; }
            set
            {
                _livePointYScreen = value;
                OnPropertyChanged("LivePointYScreen");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
