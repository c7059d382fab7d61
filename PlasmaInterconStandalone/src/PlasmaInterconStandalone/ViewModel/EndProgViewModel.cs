namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The end of program: a plain view, nothing to fill in.
    /// </summary>
    public class EndProgViewModel : MainViewModel
    {
    }
}
