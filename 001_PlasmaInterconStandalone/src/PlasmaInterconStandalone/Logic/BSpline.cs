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
    /// BSpline.
    /// </summary>
    public class BSpline
    {
        public BSpline(List<Point> controlPoints, List<double> knots, int degree)
        {
        }

        public void ConvertToBezierFriendlySpline()
        {
            throw new NotImplementedException();
        }

        public List<Point> ControlPoints { get; set; }

        public List<double> Knots { get; set; }
    }
}
