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
    /// ArcCalc.
    /// </summary>
    public static class ArcCalc
    {
        public static List<Point> CalculateBezierPoints(Point center, Point start, Point end, double radius, double angle, bool clockwise)
        {
            throw new NotImplementedException();
        }

        public static (int, double, double, Point) EPandRValues(double radius, Point start, Point end, string arcDir, string arcAngleLess)
        {
            throw new NotImplementedException();
        }

        public static (int, double, double, Point) CPandEPValues(Point start, Point center, Point end, string arcDir)
        {
            throw new NotImplementedException();
        }
    }
}
