namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The preferences screen. Its values are the inherited settings of MainViewModel, which the
    /// screen edits and SetupAcceptFunction copies into the window's context. DecPlaceAcc is the
    /// decimal accuracy as the screen shows it, a point and one zero for each place (".0000" for
    /// four places); setting it sets DecimalAccuracy to match.
    /// </summary>
    public class PrefSetupViewModel : MainViewModel
    {
        private string _decPlaceAcc = ".0000";

        /// <summary>
        /// The decimal accuracy as ".00", ".000" or ".0000"; DecimalAccuracy follows it.
        /// </summary>
        public string DecPlaceAcc
        {
            get { return _decPlaceAcc; }
            set
            {
                _decPlaceAcc = value;
                if (!string.IsNullOrEmpty(value) && value.StartsWith("."))
                {
                    DecimalAccuracy = value.Length - 1;
                }
                OnPropertyChanged("DecPlaceAcc");
            }
        }
    }
}
