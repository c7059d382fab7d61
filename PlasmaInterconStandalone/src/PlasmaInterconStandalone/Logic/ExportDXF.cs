using System;
using System.Collections.Generic;
using System.Windows;
using netDxf;
using netDxf.Entities;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Writes a job's drawing to a DXF file, all in the constructor. Every event that is not skipped
    /// becomes DXF entities at its drawn (shadow) position: a line a LINE, an arc an ARC (or a CIRCLE
    /// when it is a full turn), a circle frame a CIRCLE, a rectangle frame its sides as LINEs and its
    /// rounded corners as ARCs, and a Bézier a POLYLINE through points along it. The events held by
    /// repeats, rotations, mirrors, nests, DXF/SVG contours and collapsed groups are written in their
    /// place; rapids, leads and markers are not written.
    /// </summary>
    public class ExportDXF
    {
        /// <summary>
        /// How many straight pieces a polyline gives each Bézier segment.
        /// </summary>
        private const int BezierSteps = 16;

        /// <summary>
        /// Lines and arcs shorter than this are points, and are not written.
        /// </summary>
        private const double Tolerance = 1e-9;

        private readonly DxfDocument document = new DxfDocument();

        /// <summary>
        /// Writes <paramref name="data"/> to <paramref name="baseName"/>.dxf, replacing any file of
        /// that name; a file that cannot be written is reported in a message box.
        /// </summary>
        /// <param name="data">The job's events.</param>
        /// <param name="baseName">The path of the DXF file without its ".dxf" extension.</param>
        public ExportDXF(List<Data> data, string baseName)
        {
            AddEvents(data);
            try
            {
                document.Save(baseName + ".dxf");
            }
            catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                new MessageBox.RYOMessageBox("Could not export DXF\n" + e.Message, MessageBox.RYOMessageBox.MessageBoxType.Generic).ShowDialog();
            }
        }

        /// <summary>
        /// Adds the entities of each event that is not skipped, going into the events that hold
        /// others the way the drawing does: an expanded group's events follow it in the list, so only
        /// a collapsed group's own events are visited.
        /// </summary>
        private void AddEvents(List<Data> events)
        {
            foreach (Data currData in events)
            {
                if (currData.SkipEvent)
                {
                    continue;
                }
                switch (currData.Type)
                {
                    case Data.Shape.Line:
                        AddLine(new Point(currData.ShadowStartX, currData.ShadowStartY), new Point(currData.ShadowEndX, currData.ShadowEndY));
                        break;
                    case Data.Shape.Arc:
                        AddArc(currData);
                        break;
                    case Data.Shape.Circ:
                        document.AddEntity(new Circle(new Vector3(currData.CircFrameCentX, currData.CircFrameCentY, 0), currData.CircFrameDia / 2));
                        break;
                    case Data.Shape.Rect:
                        AddRectangle(currData);
                        break;
                    case Data.Shape.Bezier:
                        AddBezier(currData);
                        break;
                    case Data.Shape.Repeat:
                    case Data.Shape.Rotate:
                    case Data.Shape.Mirror:
                    case Data.Shape.Nest:
                    case Data.Shape.Unmodifiable:
                        AddEvents(currData.SubEvents);
                        break;
                    case Data.Shape.Group:
                        if (currData.Collapsed)
                        {
                            AddEvents(currData.SubEvents);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Adds a LINE, unless its ends meet.
        /// </summary>
        private void AddLine(Point start, Point end)
        {
            if (Geometry.LineLength(start, end) <= Tolerance)
            {
                return;
            }
            document.AddEntity(new Line(new Vector3(start.X, start.Y, 0), new Vector3(end.X, end.Y, 0)));
        }

        /// <summary>
        /// Adds an arc from its centre, shadow start, shadow end and direction. A DXF arc always runs
        /// counter-clockwise, so a clockwise arc is written from its end to its start. An arc whose
        /// ends meet is a full circle when its ArcAngle is over 180 degrees, and a point otherwise.
        /// </summary>
        private void AddArc(Data arc)
        {
            Point center = new Point(arc.ArcCentX, arc.ArcCentY);
            Point start = new Point(arc.ShadowStartX, arc.ShadowStartY);
            Point end = new Point(arc.ShadowEndX, arc.ShadowEndY);
            double radius = arc.ArcRad > 0 ? arc.ArcRad : Geometry.LineLength(center, start);
            if (Geometry.LineLength(start, end) <= Tolerance)
            {
                if (Math.Abs(arc.ArcAngle) > 180)
                {
                    document.AddEntity(new Circle(new Vector3(center.X, center.Y, 0), radius));
                }
                return;
            }
            AddCounterClockwiseArc(center, radius, arc.ArcDir == "CW" ? end : start, arc.ArcDir == "CW" ? start : end);
        }

        /// <summary>
        /// Adds an ARC around <paramref name="center"/> running counter-clockwise from the direction
        /// of <paramref name="from"/> to that of <paramref name="to"/>.
        /// </summary>
        private void AddCounterClockwiseArc(Point center, double radius, Point from, Point to)
        {
            double startAngle = DirectionDegrees(center, from);
            double endAngle = DirectionDegrees(center, to);
            document.AddEntity(new Arc(new Vector3(center.X, center.Y, 0), radius, startAngle, endAngle));
        }

        /// <summary>
        /// Adds a rectangle frame along the path the drawing gives it, from its shadow start back to
        /// its shadow end. With square corners it runs through corners 1, 0, 3 and 2. With rounded
        /// corners each side runs to the start of the next corner's quarter circle, which is written as
        /// an arc round that corner's centre: corners 2, 3, 0, 1 when cut clockwise and 1, 0, 3, 2
        /// otherwise.
        /// </summary>
        private void AddRectangle(Data rect)
        {
            Point position = new Point(rect.ShadowStartX, rect.ShadowStartY);
            if (rect.RectFrameCornRad > 0)
            {
                int[] corners = rect.CutDir == "CW" ? new[] { 2, 3, 0, 1 } : new[] { 1, 0, 3, 2 };
                foreach (int corner in corners)
                {
                    Point cornerStart = rect.ShadowRecCornersStart[corner];
                    Point cornerEnd = rect.ShadowRecCornersEnd[corner];
                    AddLine(position, cornerStart);
                    AddCornerArc(rect.ShadowRecCornersCent[corner], rect.RectFrameCornRad, cornerStart, cornerEnd);
                    position = cornerEnd;
                }
            }
            else
            {
                foreach (int corner in new[] { 1, 0, 3, 2 })
                {
                    AddLine(position, rect.RecCorners[corner]);
                    position = rect.RecCorners[corner];
                }
            }
            AddLine(position, new Point(rect.ShadowEndX, rect.ShadowEndY));
        }

        /// <summary>
        /// Adds the quarter circle of a rounded corner between its two tangent points, whichever way
        /// the frame is cut: the counter-clockwise arc between them that is shorter than a half turn.
        /// </summary>
        private void AddCornerArc(Point center, double radius, Point first, Point second)
        {
            if (Geometry.LineLength(first, second) <= Tolerance)
            {
                return;
            }
            double sweep = DirectionDegrees(center, second) - DirectionDegrees(center, first);
            if (sweep < 0)
            {
                sweep += 360;
            }
            if (sweep <= 180)
            {
                AddCounterClockwiseArc(center, radius, first, second);
            }
            else
            {
                AddCounterClockwiseArc(center, radius, second, first);
            }
        }

        /// <summary>
        /// Adds a Bézier event as a POLYLINE through points along it, from its shadow start to its
        /// shadow end. Its points after the start are read as the drawing reads them: a count divisible
        /// by three as cubic segments (two control points and an end each), otherwise as quadratic
        /// segments (one control point and an end each).
        /// </summary>
        private void AddBezier(Data bezier)
        {
            List<Point> controls = bezier.EventBezierPoints;
            Point segmentStart = new Point(bezier.ShadowStartX, bezier.ShadowStartY);
            List<Vector3> vertexes = new List<Vector3> { new Vector3(segmentStart.X, segmentStart.Y, 0) };
            int pointsPerSegment = controls.Count % 3 == 0 ? 3 : 2;
            for (int i = 0; i + pointsPerSegment <= controls.Count; i += pointsPerSegment)
            {
                List<Point> segment = controls.GetRange(i, pointsPerSegment);
                for (int step = 1; step <= BezierSteps; step++)
                {
                    double t = (double)step / BezierSteps;
                    Point point = pointsPerSegment == 3
                        ? HelperFunctions.GetPointOfCubicBezierCurve(segment, segmentStart, t)
                        : HelperFunctions.GetPointOfQuadraticBezierCurve(segment, segmentStart, t);
                    vertexes.Add(new Vector3(point.X, point.Y, 0));
                }
                segmentStart = segment[pointsPerSegment - 1];
            }
            // A last point that no whole segment uses is joined with a straight piece.
            Point end = new Point(bezier.ShadowEndX, bezier.ShadowEndY);
            if (Geometry.LineLength(segmentStart, end) > Tolerance)
            {
                vertexes.Add(new Vector3(end.X, end.Y, 0));
            }
            if (vertexes.Count > 1)
            {
                document.AddEntity(new Polyline(vertexes, false));
            }
        }

        /// <summary>
        /// Gets the direction from <paramref name="center"/> to <paramref name="point"/> in degrees,
        /// counter-clockwise from +X, in [0, 360).
        /// </summary>
        private static double DirectionDegrees(Point center, Point point)
        {
            double degrees = Geometry.Degrees(Math.Atan2(point.Y - center.Y, point.X - center.X));
            return degrees < 0 ? degrees + 360 : degrees;
        }
    }
}
