using System;
using System.Windows;
using System.Windows.Threading;
using CncSkinning;

namespace PlasmaInterconStandalone.TeachWindow
{
    /// <summary>
    /// The teach window: it shows the machine position, read from the control while the window is
    /// open, which the X, Y, Z and A keys copy into the open menu's fields.
    /// </summary>
    public partial class TeachMode : Window
    {
        public TeachMode(Skinning skin, TeachModeViewModel context)
        {
            InitializeComponent();
            Context = context;
            DataContext = context;

            // The machine can be jogged while the window is open, so the position is read again
            // a few times a second until the window closes.
            Context.ReadPosition(skin);
            DispatcherTimer positionTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(250) };
            positionTimer.Tick += (sender, e) => Context.ReadPosition(skin);
            positionTimer.Start();
            Closed += (sender, e) => positionTimer.Stop();
        }

        public TeachModeViewModel Context { get; }
    }
}
