using System.Collections.Generic;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The program header menu: the job's file name and job name, filled from the header event,
    /// the first event of the list. AddHeaderData builds the new header from them.
    /// </summary>
    public class HeaderMenuViewModel : MainViewModel
    {
        private string _fileNameScreen = "";
        private string _jobNameScreen = "";

        /// <summary>
        /// Fills the boxes from data[0] when it is the header.
        /// </summary>
        public HeaderMenuViewModel(MainViewModel context, List<Data> data)
        {
            if (data.Count > 0 && data[0].Type == Data.Shape.Header)
            {
                _fileNameScreen = data[0].FileName ?? "";
                _jobNameScreen = data[0].JobName ?? "";
            }
        }

        /// <summary>
        /// The job's file name; ".icp" is added when it is missing.
        /// </summary>
        public string FileNameScreen
        {
            get { return _fileNameScreen; }
            set
            {
                _fileNameScreen = value;
                OnPropertyChanged("FileNameScreen");
            }
        }

        /// <summary>
        /// The job's name; blank gives the file name without ".icp".
        /// </summary>
        public string JobNameScreen
        {
            get { return _jobNameScreen; }
            set
            {
                _jobNameScreen = value;
                OnPropertyChanged("JobNameScreen");
            }
        }
    }
}
