using System.Windows;
using CncSkinning;

namespace PlasmaInterconStandalone.TeachWindow
{
    /// <summary>
    /// The teach window: it shows the machine position, which the X, Y, Z and A keys copy into the
    /// open menu's fields.
    /// </summary>
    public partial class TeachMode : Window
    {
        public TeachMode(Skinning skin, TeachModeViewModel context)
        {
            InitializeComponent();
            Context = context;
            DataContext = context;
        }

        public TeachModeViewModel Context { get; }
    }
}
