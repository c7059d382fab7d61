using System;
using System.Windows;
using System.Windows.Media;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Base of every shape in MainWindow.GraphGrid. It strokes its geometry with <see cref="Pen"/>
    /// and is hit by the mouse anywhere on or near that stroke, so MouseEnter, MouseLeave and
    /// MouseDown fire for the shape under the pointer. Grapher puts the event number (or
    /// "originCrossHair") in Tag, wires MouseDown to MainWindow.SelectFromShape and the enter and
    /// leave events to its hover record, and swaps the Pen to show hover and highlight.
    /// </summary>
    public abstract class CustomUIElement : FrameworkElement
    {
        /// <summary>
        /// Half the width, in pixels, of the band around the stroke that counts as a hit, so a
        /// 2 px line can be clicked without pixel precision.
        /// </summary>
        private const double HitTolerance = 4;

        private static readonly Pen hitPen = CreateHitPen();

        private Pen pen;

        /// <summary>
        /// The pen the shape is stroked with. Setting it redraws the shape.
        /// </summary>
        public Pen Pen
        {
            get { return pen; }
            set
            {
                pen = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// The geometry, in GraphGrid pixels, that is stroked and hit tested.
        /// </summary>
        protected abstract System.Windows.Media.Geometry GetGeometry();

        /// <summary>
        /// Strokes the geometry with the pen; nothing is filled.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            System.Windows.Media.Geometry geometry = GetGeometry();

            if (geometry != null && pen != null)
            {
                drawingContext.DrawGeometry(null, pen, geometry);
            }
        }

        /// <summary>
        /// A point hits the shape when it lies on the stroke widened to at least
        /// 2 * <see cref="HitTolerance"/> pixels. Points off the stroke, inside a closed figure
        /// included, fall through to the shapes or the grid below.
        /// </summary>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            System.Windows.Media.Geometry geometry = GetGeometry();

            if (geometry == null || pen == null)
            {
                return null;
            }

            Point point = hitTestParameters.HitPoint;
            double halfWidth = Math.Max(pen.Thickness / 2.0, HitTolerance);
            Rect bounds = geometry.Bounds;
            bounds.Inflate(halfWidth, halfWidth);

            if (!bounds.Contains(point))
            {
                return null;
            }

            Pen testPen = pen.Thickness / 2.0 > HitTolerance ? new Pen(Brushes.Black, pen.Thickness) : hitPen;

            if (geometry.StrokeContains(testPen, point))
            {
                return new PointHitTestResult(this, point);
            }

            return null;
        }

        private static Pen CreateHitPen()
        {
            Pen hit = new Pen(Brushes.Black, HitTolerance * 2);
            hit.Freeze();
            return hit;
        }
    }
}
