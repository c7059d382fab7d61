using System.Collections.Generic;
using System.Globalization;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// A menu for a cut with leads: the arc, circle frame and rectangle frame menus. It holds the
    /// kerf side, the lead type and side, and the lead-in and lead-out length and feedrate
    /// override boxes. A modified cut shows its own values and keeps its kerf side, lead type and
    /// lead side; a new one has no leads and the feedrate override of the cut before it.
    /// </summary>
    public abstract class CutMenuViewModel : EventMenuViewModel
    {
        private string _leadInLengthOrRadiusScreen = "";
        private string _leadOutLengthOrRadiusScreen = "";
        private string _feedrateOverridePercentScreen = "";

        /// <summary>
        /// Opens the menu for the cut at currEvent of data when modify is set, otherwise for a new
        /// cut at the placeholder.
        /// </summary>
        protected CutMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context, data, currEvent, modify)
        {
            if (modify)
            {
                Data cut = data[currEvent];
                KerfOff = cut.KerfOff;
                LeadInType = cut.LeadInType;
                LeadInDir = cut.LeadInDir;
                LeadInLengthOrRadiusScreen = screenValues.Show("LeadInLengthOrRadiusScreen", cut.LeadInLengthOrRadius);
                LeadOutLengthOrRadiusScreen = screenValues.Show("LeadOutLengthOrRadiusScreen", cut.LeadOutLengthOrRadius);
                FeedrateOverridePercentScreen = cut.FeedrateOverridePercentage.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                LeadInLengthOrRadiusScreen = screenValues.Show("LeadInLengthOrRadiusScreen", 0);
                LeadOutLengthOrRadiusScreen = screenValues.Show("LeadOutLengthOrRadiusScreen", 0);
                FeedrateOverridePercentScreen = HelperFunctions.GetLastFeedrateOverridePercentage(data, EventStart.EventIndex(data, currEvent, modify));
            }
        }

        /// <summary>
        /// The kerf side (of a frame: of a centre frame; other frames take theirs from frame type
        /// and cut direction).
        /// </summary>
        public string KerfOff { get; set; } = "Center";

        /// <summary>
        /// The shape of the leads; a new cut with a lead gets an arc lead.
        /// </summary>
        public Constants.LeadType LeadInType { get; set; } = Constants.LeadType.Arc;

        /// <summary>
        /// The side of the leads (of a frame: of a centre frame; other frames take theirs from
        /// frame type and cut direction).
        /// </summary>
        public Constants.Direction LeadInDir { get; set; } = Constants.Direction.CW;

        /// <summary>
        /// The lead-in length or radius, 0 when empty.
        /// </summary>
        public double LeadInLengthOrRadius
        {
            get { return screenValues.Read("LeadInLengthOrRadiusScreen", LeadInLengthOrRadiusScreen, 0); }
        }

        /// <summary>
        /// The lead-out length or radius, 0 when empty.
        /// </summary>
        public double LeadOutLengthOrRadius
        {
            get { return screenValues.Read("LeadOutLengthOrRadiusScreen", LeadOutLengthOrRadiusScreen, 0); }
        }

        /// <summary>
        /// The feedrate override in percent, 100 when empty.
        /// </summary>
        public double FeedrateOverridePercent
        {
            get { return screenValues.Read("FeedrateOverridePercentScreen", FeedrateOverridePercentScreen, 100); }
        }

        /// <summary>
        /// The lead-in length, or radius for an arc lead.
        /// </summary>
        public string LeadInLengthOrRadiusScreen
        {
            get { return _leadInLengthOrRadiusScreen; }
            set
            {
                _leadInLengthOrRadiusScreen = value;
                OnPropertyChanged("LeadInLengthOrRadiusScreen");
            }
        }

        /// <summary>
        /// The lead-out length, or radius for an arc lead.
        /// </summary>
        public string LeadOutLengthOrRadiusScreen
        {
            get { return _leadOutLengthOrRadiusScreen; }
            set
            {
                _leadOutLengthOrRadiusScreen = value;
                OnPropertyChanged("LeadOutLengthOrRadiusScreen");
            }
        }

        /// <summary>
        /// The feedrate override in percent.
        /// </summary>
        public string FeedrateOverridePercentScreen
        {
            get { return _feedrateOverridePercentScreen; }
            set
            {
                _feedrateOverridePercentScreen = value;
                OnPropertyChanged("FeedrateOverridePercentScreen");
            }
        }
    }
}
