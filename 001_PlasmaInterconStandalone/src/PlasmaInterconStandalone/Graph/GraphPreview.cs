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
    /// GraphPreview.
    /// </summary>
    public static class GraphPreview
    {
        public static void GraphFunction(bool show)
        {
            throw new NotImplementedException();
        }
    }
}
