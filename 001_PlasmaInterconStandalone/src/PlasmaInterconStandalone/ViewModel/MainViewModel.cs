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
    /// MainViewModel.
    /// </summary>
    public class MainViewModel
    {
        public ObservableCollection<Data> DataSet { get; set; }

        public string FileName { get; set; }

        public string[] Last20 { get; set; }

        public string[] Last20Names { get; set; }

        public string AboutLicense { get; set; }

        public Visibility DevOptionInUseVis { get; set; }

        public Visibility GraphImageVis { get; set; }

        public MainViewModel RightSelectedViewModel { get; set; }

        public MainViewModel LeftSelectedViewModel { get; set; }

        public MainViewModel SelectedViewModel { get; set; }

        public string CommentGen { get; set; }

        public string DetailedPrintout { get; set; }

        public double KerfWidth { get; set; }

        public string ModalLinear { get; set; }

        public string ModalArc { get; set; }

        public string RotaryAxis { get; set; }

        public string RotaryAxisLetter { get; set; }

        public int DecimalAccuracy { get; set; }

        public string DroUnits { get; set; }

        public string MachineUnits { get; set; }

        public double LeadInOutFromCenterDia { get; set; }

        public double DXFGapTolerance { get; set; }

        public double DXFGapToleranceLowerBound { get; set; }

        public double SVGBezierCurveTolerance { get; set; }

        public double NestRotation { get; set; }

        public int NestIterations { get; set; }

        public int CutterCompLookAhead { get; set; }

        public double CutterCompGapTolerance { get; set; }

        public string InvertYAxis { get; set; }

        public string InvertXAxis { get; set; }

        public Constants.LeadType DXFLeadType { get; set; }

        public Constants.Direction DXFLeadDir { get; set; }

        public double DXFLeadInLength { get; set; }

        public double DXFLeadOutLength { get; set; }

        public bool DXFAutoAssignKerf { get; set; }

        public bool DXFApplyOnImport { get; set; }

        public SolidColorBrush centroidBlueColor { get; set; }

        public SolidColorBrush centroidYellowColor { get; set; }

        public SolidColorBrush centroidWhiteColor { get; set; }

        public SolidColorBrush FunctionBlueColor { get; set; }

        public SolidColorBrush FunctionBorderColor { get; set; }

        public SolidColorBrush GraphBack { get; set; }

        public SolidColorBrush GraphTHCOn { get; set; }

        public SolidColorBrush GraphTHCOff { get; set; }

        public SolidColorBrush GraphCrossHair { get; set; }

        public SolidColorBrush GraphRapid { get; set; }

        public SolidColorBrush GraphScales { get; set; }

        public SolidColorBrush GraphHighlight { get; set; }

        public SolidColorBrush GraphHover { get; set; }

        public SolidColorBrush DivLines { get; set; }

        public SolidColorBrush Highlight { get; set; }

        public FontFamily fontFam { get; set; }

        public FontFamily MonoFontFam { get; set; }

        public FontWeight fontWeight { get; set; }

        public double fontSizeSmall { get; set; }

        public double FontSizeLarge { get; set; }

        public double XAxisX1 { get; set; }

        public double XAxisX2 { get; set; }

        public double YAxisY1 { get; set; }

        public double YAxisY2 { get; set; }

        public void OnPropertyChanged(string propertyName)
        {
            throw new NotImplementedException();
        }

        public bool CanExecuteCommand()
        {
            throw new NotImplementedException();
        }
    }
}
