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
    /// Geometry.
    /// </summary>
    public static class Geometry
    {
        public static double Radians(double degrees)
        {
            throw new NotImplementedException();
        }

        public static double Degrees(double radians)
        {
            throw new NotImplementedException();
        }

        public static List<double> QuadraticRoots(double a, double b, double c)
        {
            throw new NotImplementedException();
        }

        public static double Angle(int mode, Point start, Point end)
        {
            throw new NotImplementedException();
        }

        public static double LineLength(double x1, double y1, double x2, double y2)
        {
            throw new NotImplementedException();
        }

        public static double LineLength(Point start, Point end)
        {
            throw new NotImplementedException();
        }

        public static bool PointsEqual(Point a, Point b, double tolerance)
        {
            throw new NotImplementedException();
        }

        public static bool RoundoffEqual(double a, double b, double tolerance)
        {
            throw new NotImplementedException();
        }

        public static string DetermineCutDirectionOfSubEvents(Data data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Point3D.
        /// </summary>
        public class Point3D
        {
            public double X { get; set; }

            public double Y { get; set; }

            public double Z { get; set; }
        }
    }
}
