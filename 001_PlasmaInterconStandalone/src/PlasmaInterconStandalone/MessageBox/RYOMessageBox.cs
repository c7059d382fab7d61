using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PlasmaInterconStandalone.MessageBox
{
    /// <summary>
    /// RYOMessageBox.
    /// </summary>
    public partial class RYOMessageBox : Window
    {
        public RYOMessageBox(string message)
        {
        }

        public RYOMessageBox(string message, int type)
        {
        }

        public RYOMessageBox(string message, RYOMessageBox.Button button)
        {
        }

        public RYOMessageBox(string message, RYOMessageBoxButton button)
        {
        }

        public RYOMessageBox(string message, MessageBoxType type)
        {
        }

        /// <summary>
        /// Button.
        /// </summary>
        public enum Button
        {
            OK
        }

        /// <summary>
        /// MessageBoxType.
        /// </summary>
        public enum MessageBoxType
        {
            Generic,
            Notification,
            Confirm
        }
    }
}
