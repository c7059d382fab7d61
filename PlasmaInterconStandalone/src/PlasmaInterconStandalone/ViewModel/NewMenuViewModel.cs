namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The New menu: the name of the file to create, in the inherited FileName, which starts empty.
    /// NewAcceptFunction reads it, adds ".icp" when missing and starts the new job with it.
    /// </summary>
    public class NewMenuViewModel : MainViewModel
    {
        /// <summary>
        /// The context is not needed: the new name stays here until it is accepted.
        /// </summary>
        public NewMenuViewModel(MainViewModel context)
        {
        }
    }
}
