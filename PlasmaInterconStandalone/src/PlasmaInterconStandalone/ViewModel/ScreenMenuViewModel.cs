namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// A menu of number boxes drawn with the window's colours, font and decimal accuracy, whose
    /// boxes keep the exact values behind what they show (see ScreenValues). The arc, frame,
    /// repeat, rotate, mirror and nest menus derive from it.
    /// </summary>
    public abstract class ScreenMenuViewModel : MainViewModel
    {
        /// <summary>
        /// The values behind the boxes, shown with the decimal accuracy.
        /// </summary>
        private protected readonly ScreenValues screenValues;

        /// <summary>
        /// Takes the colours, font and decimal accuracy of context.
        /// </summary>
        protected ScreenMenuViewModel(MainViewModel context)
        {
            centroidBlueColor = context.centroidBlueColor;
            centroidWhiteColor = context.centroidWhiteColor;
            centroidYellowColor = context.centroidYellowColor;
            fontFam = context.fontFam;
            FontSizeLarge = context.FontSizeLarge;
            DecimalAccuracy = context.DecimalAccuracy;
            screenValues = new ScreenValues(context.DecimalAccuracy);
        }
    }
}
