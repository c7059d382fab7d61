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
    /// Print.
    /// </summary>
    public class Print
    {
        public Print(List<Data> data, bool rotaryAxis, int decimalAccuracy)
        {
        }

        public void SetFontFamily(FontFamily fontFamily)
        {
            throw new NotImplementedException();
        }

        public void SetFontSize(double size)
        {
            throw new NotImplementedException();
        }

        public void ParseDataDetailed()
        {
            throw new NotImplementedException();
        }

        public void ParseDataSimple()
        {
            throw new NotImplementedException();
        }

        public void AddDataToFlowDocument()
        {
            throw new NotImplementedException();
        }

        public void AddImageToFlowDocument(Image image)
        {
            throw new NotImplementedException();
        }

        public FlowDocument GetFlowDocument()
        {
            throw new NotImplementedException();
        }
    }
}
