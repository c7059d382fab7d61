using System;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The DXF/SVG preferences screen: the leads given to imported shapes and whether they are
    /// applied on import. Its values are the inherited DXF settings of MainViewModel, which
    /// DXFSVGPreferencesAcceptFunction copies into the window's context; the lists are the choices
    /// its combo boxes offer.
    /// </summary>
    public class DXFSVGPreferencesMenuViewModel : MainViewModel
    {
        /// <summary>
        /// Every lead type, for the lead type combo box.
        /// </summary>
        public Array LeadTypes { get; } = Enum.GetValues(typeof(Constants.LeadType));

        /// <summary>
        /// Every lead direction, for the lead direction combo box.
        /// </summary>
        public Array LeadDirections { get; } = Enum.GetValues(typeof(Constants.Direction));
    }
}
