namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The end of a group: a plain view, nothing to fill in.
    /// </summary>
    public class GroupEndViewModel : MainViewModel
    {
    }
}
