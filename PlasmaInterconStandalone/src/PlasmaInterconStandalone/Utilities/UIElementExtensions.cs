using System.Windows;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Helpers the window calls on its elements.
    /// </summary>
    public static class UIElementExtensions
    {
        /// <summary>
        /// Shows, hides or collapses the element, as the event list is when a setup screen covers it.
        /// </summary>
        public static void SetVisibility(this UIElement element, Visibility visibility)
        {
            element.Visibility = visibility;
        }
    }
}
