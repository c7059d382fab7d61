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
    /// Data.
    /// </summary>
    public class Data
    {
        public Data.Shape Type { get; set; }

        public Data.Shape ParentType { get; set; }

        public int UID { get; set; }

        public int EventNumber { get; set; }

        public int GroupNumber { get; set; }

        public int MaxGroupNumber { get; set; }

        public string GroupName { get; set; }

        public Constants.GroupApplications GroupApplication { get; set; }

        public bool Collapsed { get; set; }

        public List<Data> SubEvents { get; set; }

        public bool SkipEvent { get; set; }

        public List<int> SkipEventList { get; set; }

        public int StartEvent { get; set; }

        public int EndEvent { get; set; }

        public int StartUID { get; set; }

        public int EndUID { get; set; }

        public double StartX { get; set; }

        public double StartY { get; set; }

        public double EndX { get; set; }

        public double EndY { get; set; }

        public double ShadowStartX { get; set; }

        public double ShadowStartY { get; set; }

        public double ShadowEndX { get; set; }

        public double ShadowEndY { get; set; }

        public double Angle { get; set; }

        public double Length { get; set; }

        public double RotDecDegrees { get; set; }

        public Constants.LeadType LeadInType { get; set; }

        public Constants.Direction LeadInDir { get; set; }

        public string LeadOutDir { get; set; }

        public double LeadInLengthOrRadius { get; set; }

        public double LeadOutLengthOrRadius { get; set; }

        public Point LeadInStart { get; set; }

        public Point LeadOutEnd { get; set; }

        public List<Point> LeadInArcBezierPoints { get; set; }

        public List<Point> LeadOutArcBezierPoints { get; set; }

        public double ConnRad { get; set; }

        public Point ConnRadEnd { get; set; }

        public List<Point> ConnRadBezierPoints { get; set; }

        public List<Point> EventBezierPoints { get; set; }

        public int Degree { get; set; }

        public double ArcCentX { get; set; }

        public double ArcCentY { get; set; }

        public double ArcRad { get; set; }

        public double ArcAngle { get; set; }

        public string ArcAngleLess { get; set; }

        public double ArcMidX { get; set; }

        public double ArcMidY { get; set; }

        public string ArcDir { get; set; }

        public double CircFrameCentX { get; set; }

        public double CircFrameCentY { get; set; }

        public double CircFrameDia { get; set; }

        public double RectFrameCentX { get; set; }

        public double RectFrameCentY { get; set; }

        public double RectFrameLength { get; set; }

        public double RectFrameWidth { get; set; }

        public double RectFrameCornRad { get; set; }

        public Constants.PositionTypes RectFramePosType { get; set; }

        public Point[] RecCorners { get; set; }

        public Point[] ShadowRecCornersStart { get; set; }

        public Point[] ShadowRecCornersEnd { get; set; }

        public Point[] ShadowRecCornersCent { get; set; }

        public List<Point>[] RecCornersBezierPoints { get; set; }

        public Constants.FrameTypes FrameType { get; set; }

        public string CutDir { get; set; }

        public string KerfOff { get; set; }

        public double FeedrateOverridePercentage { get; set; }

        public List<int> GroupEventStartList { get; set; }

        public List<int> NumCopiesList { get; set; }

        public double SheetLength { get; set; }

        public double SheetWidth { get; set; }

        public double NestSpacing { get; set; }

        public string PostComment { get; set; }

        public string FileName { get; set; }

        public string JobName { get; set; }

        public string Text { get; set; }

        public SolidColorBrush FontColor { get; set; }

        public SolidColorBrush BackgroundColor { get; set; }

        public int DecAcc { get; set; }

        public Data Clone()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shape.
        /// </summary>
        public enum Shape
        {
            Arc,
            Bezier,
            Circ,
            EndProg,
            Group,
            GroupEnd,
            Header,
            Line,
            Mirror,
            Nest,
            None,
            Placeholder,
            Rapid,
            Rect,
            Repeat,
            Rotate,
            Unmodifiable
        }
    }
}
