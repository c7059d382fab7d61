using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The nest menu: the sheet's length (along X) and width (along Y), the spacing kept between
    /// the parts, and a short list of rows, each a group (by the event number of its start) and
    /// the number of its copies. A modified nest shows its own values. MainWindow's
    /// NestAcceptFunction nests the groups with Nest and builds the event from this menu.
    /// </summary>
    public class NestingMenuViewModel : ScreenMenuViewModel
    {
        /// <summary>
        /// The rows the menu shows; unused rows keep a start event of 0.
        /// </summary>
        public const int RowCount = 5;

        private string _sheetLengthScreen = "";
        private string _sheetWidthScreen = "";
        private string _nestSpacingScreen = "";

        /// <summary>
        /// Opens the menu for the nest at currEvent of data when modify is set, otherwise for a new
        /// nest with empty rows and no spacing.
        /// </summary>
        public NestingMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context)
        {
            NestingItems = new ObservableCollection<NestingItem>();
            if (modify)
            {
                Data nest = data[currEvent];
                GroupNumber = nest.GroupNumber;
                UID = nest.UID;
                SheetLengthScreen = screenValues.Show("SheetLengthScreen", nest.SheetLength);
                SheetWidthScreen = screenValues.Show("SheetWidthScreen", nest.SheetWidth);
                NestSpacingScreen = screenValues.Show("NestSpacingScreen", nest.NestSpacing);
                for (int i = 0; i < nest.GroupEventStartList.Count; i++)
                {
                    NestingItems.Add(new NestingItem
                    {
                        GroupStartEventScreen = nest.GroupEventStartList[i].ToString(CultureInfo.InvariantCulture),
                        NumCopiesScreen = (i < nest.NumCopiesList.Count ? nest.NumCopiesList[i] : 1).ToString(CultureInfo.InvariantCulture)
                    });
                }
            }
            else
            {
                // A UID of -1 makes the accept mint a new one.
                UID = -1;
                NestSpacingScreen = screenValues.Show("NestSpacingScreen", 0);
            }
            while (NestingItems.Count < RowCount)
            {
                NestingItems.Add(new NestingItem { GroupStartEventScreen = "", NumCopiesScreen = "" });
            }
        }

        /// <summary>
        /// The groups to nest and their numbers of copies, one per row.
        /// </summary>
        public ObservableCollection<NestingItem> NestingItems { get; set; }

        /// <summary>
        /// The sheet's length along X; 0 when the box is empty or holds no number.
        /// </summary>
        public double SheetLength { get; set; }

        /// <summary>
        /// The sheet's width along Y; 0 when the box is empty or holds no number.
        /// </summary>
        public double SheetWidth { get; set; }

        /// <summary>
        /// The least distance between two parts; 0 when the box is empty or holds no number.
        /// </summary>
        public double NestSpacing { get; set; }

        /// <summary>
        /// The group number the nest event keeps: a modified nest's own, otherwise 0.
        /// </summary>
        public int GroupNumber { get; set; }

        /// <summary>
        /// The UID of the nest event: a modified nest's own, otherwise -1.
        /// </summary>
        public int UID { get; set; }

        /// <summary>
        /// The sheet length; setting it sets SheetLength.
        /// </summary>
        public string SheetLengthScreen
        {
            get { return _sheetLengthScreen; }
            set
            {
                _sheetLengthScreen = value;
                SheetLength = ReadSize("SheetLengthScreen", value);
                OnPropertyChanged("SheetLengthScreen");
            }
        }

        /// <summary>
        /// The sheet width; setting it sets SheetWidth.
        /// </summary>
        public string SheetWidthScreen
        {
            get { return _sheetWidthScreen; }
            set
            {
                _sheetWidthScreen = value;
                SheetWidth = ReadSize("SheetWidthScreen", value);
                OnPropertyChanged("SheetWidthScreen");
            }
        }

        /// <summary>
        /// The spacing between parts; setting it sets NestSpacing.
        /// </summary>
        public string NestSpacingScreen
        {
            get { return _nestSpacingScreen; }
            set
            {
                _nestSpacingScreen = value;
                NestSpacing = ReadSize("NestSpacingScreen", value);
                OnPropertyChanged("NestSpacingScreen");
            }
        }

        /// <summary>
        /// A size typed in the box name; 0 when the box is empty or holds no number.
        /// </summary>
        private double ReadSize(string name, string text)
        {
            return screenValues.Read(name, text, 0);
        }
    }
}
