namespace PlasmaInterconStandalone.MessageBox
{
    /// <summary>
    /// The button of an RYOMessageBox notice: Button1 is its one OK button.
    /// </summary>
    public enum RYOMessageBoxButton
    {
        Button1
    }
}
