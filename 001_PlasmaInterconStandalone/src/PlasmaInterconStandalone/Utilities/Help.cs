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
    /// Help.
    /// </summary>
    public static class Help
    {
        public static void HelpFunction()
        {
            throw new NotImplementedException();
        }

        public static void CloseHelp()
        {
            throw new NotImplementedException();
        }

        public static void RemoveChildrenFromHelp()
        {
            throw new NotImplementedException();
        }
    }
}
