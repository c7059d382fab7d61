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
    /// AddData.
    /// </summary>
    public static class AddData
    {
        public static Data AddLineData(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public static Data AddArcData(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public static Data AddCircData(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public static Data AddRectData(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public static Data AddRapidData(List<Data> data, int currEvent, object unknown)
        {
            throw new NotImplementedException();
        }

        public static Data AddHeaderData(List<Data> data)
        {
            throw new NotImplementedException();
        }

        public static Data AddRepeatData(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public static Data AddRotateData(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public static Data AddMirrorData(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public static Data AddUnmodifiableData(List<Data> data, int currEvent)
        {
            throw new NotImplementedException();
        }

        public static void SetSubProgramStartAndEnd(Data data)
        {
            throw new NotImplementedException();
        }
    }
}
