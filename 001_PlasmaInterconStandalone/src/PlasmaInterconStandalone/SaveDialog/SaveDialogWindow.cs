using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone.SaveDialog
{
    /// <summary>
    /// SaveDialogWindow.
    /// </summary>
    public partial class SaveDialogWindow : Window
    {
        public SaveDialogWindow(ref MainViewModel context, SaveDialogWindow.DialogType type)
        {
        }

        public SaveDialogWindow(ref MainViewModel context, int type)
        {
        }

        public string Selection { get; set; }

        /// <summary>
        /// DialogType.
        /// </summary>
        public enum DialogType
        {
            New
        }
    }
}
