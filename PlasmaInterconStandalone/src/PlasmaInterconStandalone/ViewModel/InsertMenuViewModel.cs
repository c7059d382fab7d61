namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The insert menu: a plain view, nothing to fill in; the function keys choose what to insert.
    /// </summary>
    public class InsertMenuViewModel : MainViewModel
    {
    }
}
