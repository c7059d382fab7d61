using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// RepeatMenuViewModel.
    /// </summary>
    public class RepeatMenuViewModel : MainViewModel
    {
        public RepeatMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
        {
            throw new NotImplementedException();
        }

        public int StartEvent { get; set; }

        public int EndEvent { get; set; }

        public string IncrementXScreen { get; set; }

        public string IncrementYScreen { get; set; }

        public string RotIncrementScreen { get; set; }

        public static Data TranslateStartAndEnd(Data data, double incrementX, double incrementY)
        {
            throw new NotImplementedException();
        }

        public static Data TranslateFourthAxis(Data data, double increment)
        {
            throw new NotImplementedException();
        }

        public static Data TranslateArc(Data data, double incrementX, double incrementY)
        {
            throw new NotImplementedException();
        }

        public static Data TranslateCirc(Data data, double incrementX, double incrementY)
        {
            throw new NotImplementedException();
        }

        public static Data TranslateRect(Data data, double incrementX, double incrementY)
        {
            throw new NotImplementedException();
        }

        public static Data TranslateBezier(Data data, double incrementX, double incrementY)
        {
            throw new NotImplementedException();
        }

        public static Data TranslateLeadIn(Data data, double incrementX, double incrementY)
        {
            throw new NotImplementedException();
        }

        public static Data TranslateLeadOut(Data data, double incrementX, double incrementY)
        {
            throw new NotImplementedException();
        }

        public static Data TranslateConnRad(Data data, double incrementX, double incrementY, List<Data> events, int index)
        {
            throw new NotImplementedException();
        }
    }
}
