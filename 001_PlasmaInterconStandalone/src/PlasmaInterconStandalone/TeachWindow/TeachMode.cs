using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using CncSkinning;

namespace PlasmaInterconStandalone.TeachWindow
{
    /// <summary>
    /// TeachMode.
    /// </summary>
    public partial class TeachMode : Window
    {
        public TeachMode(Skinning skin, TeachModeViewModel context)
        {
        }

        public TeachModeViewModel Context { get; }
    }
}
