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
    /// LoadSave.
    /// </summary>
    public static class LoadSave
    {
        public static void BuildICP(BinaryWriter writer, List<Data> data)
        {
            throw new NotImplementedException();
        }

        public static List<Data> LoadICP(FileStream source, out string fileName, out int currEvent)
        {
            throw new NotImplementedException();
        }
    }
}
