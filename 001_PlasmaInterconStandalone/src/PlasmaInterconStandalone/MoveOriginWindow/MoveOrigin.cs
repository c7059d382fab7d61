using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PlasmaInterconStandalone.MoveOriginWindow
{
    /// <summary>
    /// MoveOrigin.
    /// </summary>
    public partial class MoveOrigin : Window
    {
        public MoveOrigin(MoveOriginViewModel model)
        {
        }

        public void Accept_F10()
        {
            throw new NotImplementedException();
        }
    }
}
