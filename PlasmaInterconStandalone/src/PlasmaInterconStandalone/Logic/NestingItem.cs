using System.ComponentModel;
using System.Globalization;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// One row of the nest menu: the group to nest, named by the event number of its Group start,
    /// and how many copies of it go on the sheet. A row whose start event is 0 is not used.
    /// </summary>
    public class NestingItem : INotifyPropertyChanged
    {
        private string _groupStartEventScreen = "";
        private string _numCopiesScreen = "";

        /// <summary>
        /// Raised when one of the boxes' texts changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event number of the group's start; 0 when the row is not used.
        /// </summary>
        public int GroupStartEvent { get; set; }

        /// <summary>
        /// How many copies of the group go on the sheet.
        /// </summary>
        public int NumCopies { get; set; }

        /// <summary>
        /// The group start event as typed; setting it sets GroupStartEvent (0 when empty or no
        /// whole number).
        /// </summary>
        public string GroupStartEventScreen
        {
            get { return _groupStartEventScreen; }
            set
            {
                _groupStartEventScreen = value;
                GroupStartEvent = int.TryParse((value ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : 0;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("GroupStartEventScreen"));
            }
        }

        /// <summary>
        /// The number of copies as typed; setting it sets NumCopies (1 when empty or no whole
        /// number).
        /// </summary>
        public string NumCopiesScreen
        {
            get { return _numCopiesScreen; }
            set
            {
                _numCopiesScreen = value;
                NumCopies = int.TryParse((value ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int copies) ? copies : 1;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NumCopiesScreen"));
            }
        }
    }
}
