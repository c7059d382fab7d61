using System.Collections.Generic;
using System.Globalization;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// A menu that copies a range of events (start and end event numbers): the repeat, rotate and
    /// mirror menus. A modified one shows its own range. The copies follow each other, joined by
    /// rapids, starting from StartPoint.
    /// </summary>
    public abstract class CopyMenuViewModel : EventMenuViewModel
    {
        private string _startEventScreen = "";
        private string _endEventScreen = "";

        /// <summary>
        /// Opens the menu for the event at currEvent of data when modify is set, otherwise for a
        /// new one at the placeholder.
        /// </summary>
        protected CopyMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context, data, currEvent, modify)
        {
            if (modify)
            {
                StartEventScreen = data[currEvent].StartEvent.ToString(CultureInfo.InvariantCulture);
                EndEventScreen = data[currEvent].EndEvent.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The number of the first event to copy; 0 when the box is empty or holds no number.
        /// </summary>
        public int StartEvent { get; set; }

        /// <summary>
        /// The number of the last event to copy; 0 when the box is empty or holds no number.
        /// </summary>
        public int EndEvent { get; set; }

        /// <summary>
        /// The first event to copy; setting it sets StartEvent.
        /// </summary>
        public string StartEventScreen
        {
            get { return _startEventScreen; }
            set
            {
                _startEventScreen = value;
                StartEvent = ReadEventNumber(value);
                OnPropertyChanged("StartEventScreen");
            }
        }

        /// <summary>
        /// The last event to copy; setting it sets EndEvent.
        /// </summary>
        public string EndEventScreen
        {
            get { return _endEventScreen; }
            set
            {
                _endEventScreen = value;
                EndEvent = ReadEventNumber(value);
                OnPropertyChanged("EndEventScreen");
            }
        }

        /// <summary>
        /// The copies of the events StartEvent to EndEvent of data (see MakeCopies), following each
        /// other joined by rapids from StartPoint; none when the range holds no event to copy. The
        /// menu's own event, at ownEventNumber, is never copied.
        /// </summary>
        public List<Data> CreateCopies(List<Data> data, int ownEventNumber)
        {
            List<Data> source = SubProgramCopies.SourceEvents(data, StartEvent, EndEvent, ownEventNumber);
            if (source.Count == 0)
            {
                return new List<Data>();
            }
            return SubProgramCopies.Join(MakeCopies(source), StartPoint);
        }

        /// <summary>
        /// The copies of source, in order, each a list of events.
        /// </summary>
        protected abstract List<List<Data>> MakeCopies(List<Data> source);

        /// <summary>
        /// An event number typed in a box: 0 when it is empty or no whole number.
        /// </summary>
        private static int ReadEventNumber(string text)
        {
            return int.TryParse((text ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : 0;
        }
    }
}
