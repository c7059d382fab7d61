/*
 * An undo or redo entry: the job copied before a change, with the event and menu to reopen when it
 * is taken back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// StackInfo.
    /// </summary>
    public class StackInfo
    {
        /// <summary>
        /// -1 means a Main entry with nothing to reopen; -2 is returned when the stack was empty.
        /// </summary>
        public int UID { get; set; }

        public MainWindow.Menu Menu { get; set; }

        public List<Data> Data { get; set; }
    }
}
