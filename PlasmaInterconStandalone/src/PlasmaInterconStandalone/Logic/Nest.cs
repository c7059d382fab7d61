using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NestingLibPort.Algorithm;
using NestingLibPort.Data;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Nests copies of parts on a sheet running from (0, 0) to (sheet length, sheet width). A part
    /// is the list of events of a group; what it cuts (its lines, arcs, frames, Bezier curves and
    /// leads, not its rapids) gives its outline, and NestingLibPort's ShelfPlacer puts the copies
    /// whole on the sheet with at least the spacing between them, turned by the rotation step where
    /// that fits more. The nested copies come out as one list of events, joined by rapids.
    /// </summary>
    public class Nest
    {
        /// <summary>
        /// The largest angle, in degrees, between the points an arc's outline is followed by.
        /// </summary>
        private const double ArcStepDegrees = 5;

        private readonly double spacing;
        private readonly List<double> rotations = new List<double>();
        private List<Data> nestedEvents = new List<Data>();

        /// <summary>
        /// A nest keeping at least spacing between the parts and trying the turns 0, rotation,
        /// 2 × rotation, … (iterations of them; only 0 when iterations is below 2 or rotation is 0).
        /// </summary>
        public Nest(double spacing, double rotation, int iterations)
        {
            this.spacing = double.IsNaN(spacing) ? 0 : Math.Max(0, spacing);
            int steps = double.IsNaN(rotation) || double.IsInfinity(rotation) ? 1 : Math.Max(1, Math.Min(iterations, 360));
            for (int k = 0; k < steps; k++)
            {
                rotations.Add(k * rotation);
            }
            Error = -1;
        }

        /// <summary>
        /// Nests copies[i] copies of the part events[i] (a count of 0 or less nests none) on a sheet
        /// of sheetLength along X and sheetWidth along Y. The events given are not changed. The
        /// result is read with GetEvents, and Error tells whether every copy fitted.
        /// </summary>
        public void StartNest(List<List<Data>> events, List<int> copies, double sheetLength, double sheetWidth)
        {
            nestedEvents = new List<Data>();
            Error = -1;
            if (events == null || copies == null || !(sheetLength > 0) || !(sheetWidth > 0) || double.IsInfinity(sheetLength) || double.IsInfinity(sheetWidth))
            {
                return;
            }

            List<List<Data>> parts = new List<List<Data>>();
            List<NestPath> outlines = new List<NestPath>();
            List<int> counts = new List<int>();
            for (int i = 0; i < events.Count; i++)
            {
                List<Data> part = PartEvents(events[i]);
                NestPath outline = Outline(part);
                // A part that cuts nothing has no place on the sheet.
                if (outline.GetSegments().Count == 0)
                {
                    return;
                }
                parts.Add(part);
                outlines.Add(outline);
                counts.Add(i < copies.Count ? Math.Max(0, copies[i]) : 0);
            }
            if (counts.Sum() == 0)
            {
                return;
            }

            ShelfPlacer placer = new ShelfPlacer(sheetLength, sheetWidth, spacing, rotations);
            List<Placement> placements = placer.Place(outlines, counts);
            List<List<Data>> placedCopies = placements
                .Select(placement => parts[placement.PartIndex]
                    .Select(item => EventTransform.RotateAndMove(item.Clone(), placement.Rotation, placement.TranslateX, placement.TranslateY))
                    .ToList())
                .ToList();
            nestedEvents = SubProgramCopies.Join(placedCopies, null);
            Error = placer.UnplacedCount;
        }

        /// <summary>
        /// The nested copies of the last StartNest in cutting order (row by row from the bottom of
        /// the sheet, each row from the left), joined by rapids; when not every copy fitted, the
        /// ones that did.
        /// </summary>
        public List<Data> GetEvents()
        {
            return nestedEvents;
        }

        /// <summary>
        /// 0 when the last StartNest put every copy on the sheet, otherwise the number of copies
        /// that did not fit; -1 while no nest has been made: before StartNest, or when the sheet
        /// has no size, no copies are asked for or a part cuts nothing.
        /// </summary>
        public int Error { get; set; }

        /// <summary>
        /// Clones of a part's events with groups, repeats and the like replaced by their events,
        /// keeping only what moves the torch and leaving out the rapids that lead to the part and
        /// away from it. The copies are not skipped, even when the originals are.
        /// </summary>
        private static List<Data> PartEvents(List<Data> events)
        {
            List<Data> part = HelperFunctions.InlineSubEvents(events)
                .Where(SubProgramCopies.IsPositionEvent)
                .Select(item => item.Clone())
                .ToList();
            while (part.Count > 0 && part[0].Type == Data.Shape.Rapid)
            {
                part.RemoveAt(0);
            }
            while (part.Count > 0 && part[part.Count - 1].Type == Data.Shape.Rapid)
            {
                part.RemoveAt(part.Count - 1);
            }
            HelperFunctions.SetSkipEventFalseAllEvents(part);
            return part;
        }

        /// <summary>
        /// Points whose bounding box, however it is turned, holds everything the part cuts: the
        /// ends of every cut, points round its arcs and circles (a little outside them, so that
        /// the straight lines between the points pass round the curve), the corners of its
        /// rectangles, and the control points of its Bezier curves, leads and connecting radii
        /// (a Bezier curve stays within its control points).
        /// </summary>
        private static NestPath Outline(List<Data> part)
        {
            NestPath outline = new NestPath();
            foreach (Data item in part)
            {
                if (item.Type == Data.Shape.Rapid)
                {
                    continue;
                }
                Point start = new Point(item.ShadowStartX, item.ShadowStartY);
                Point end = new Point(item.ShadowEndX, item.ShadowEndY);
                outline.Add(start.X, start.Y);
                outline.Add(end.X, end.Y);
                switch (item.Type)
                {
                    case Data.Shape.Arc:
                        Point arcCenter = new Point(item.ArcCentX, item.ArcCentY);
                        AddArc(outline, arcCenter, start, ArcCalc.Sweep(arcCenter, start, end, item.ArcDir), item.ArcDir);
                        break;
                    case Data.Shape.Circ:
                        AddArc(outline, new Point(item.CircFrameCentX, item.CircFrameCentY), start, 360, item.CutDir);
                        break;
                    case Data.Shape.Rect:
                        AddPoints(outline, item.RecCorners);
                        break;
                    case Data.Shape.Bezier:
                        AddPoints(outline, item.EventBezierPoints);
                        break;
                }
                if (item.LeadInType != Constants.LeadType.None && item.LeadInLengthOrRadius > 0)
                {
                    outline.Add(item.LeadInStart.X, item.LeadInStart.Y);
                    AddPoints(outline, item.LeadInArcBezierPoints);
                }
                if (item.LeadInType != Constants.LeadType.None && item.LeadOutLengthOrRadius > 0)
                {
                    outline.Add(item.LeadOutEnd.X, item.LeadOutEnd.Y);
                    AddPoints(outline, item.LeadOutArcBezierPoints);
                }
                if (item.ConnRad > 0)
                {
                    outline.Add(item.ConnRadEnd.X, item.ConnRadEnd.Y);
                    AddPoints(outline, item.ConnRadBezierPoints);
                }
            }
            return outline;
        }

        /// <summary>
        /// Adds points round the arc from start about center through sweep degrees in the
        /// direction arcDir, at most ArcStepDegrees apart and set out from the radius so far that
        /// the line between two neighbours touches the circle: the polygon they make holds the arc.
        /// </summary>
        private static void AddArc(NestPath outline, Point center, Point start, double sweep, string arcDir)
        {
            double radius = (start - center).Length;
            if (radius < 1e-12 || double.IsNaN(sweep))
            {
                return;
            }
            int steps = Math.Max(1, (int)Math.Ceiling(sweep / ArcStepDegrees));
            double step = sweep / steps;
            double scale = 1 / Math.Cos(Geometry.Radians(step / 2));
            for (int k = 0; k <= steps; k++)
            {
                Point onArc = ArcCalc.PointOnArc(center, start, k * step, arcDir);
                Point outside = center + ((onArc - center) * scale);
                outline.Add(outside.X, outside.Y);
            }
        }

        private static void AddPoints(NestPath outline, IEnumerable<Point> points)
        {
            if (points == null)
            {
                return;
            }
            foreach (Point point in points)
            {
                outline.Add(point.X, point.Y);
            }
        }

        /// <summary>
        /// Splits an arc or a circle into polygon vertices that follow it in its cutting direction:
        /// its start point, points at most 5 degrees apart, and its end point. An arc goes round
        /// ArcCentX/ArcCentY from its shadow start to its shadow end in ArcDir; when those two points
        /// meet, an ArcAngle over 180 makes it a full turn. A circle goes once round
        /// CircFrameCentX/CircFrameCentY from its shadow start in CutDir. Any other event gives just
        /// its start and end points.
        /// </summary>
        /// <param name="arc">The arc or circle.</param>
        /// <returns>The vertices, from the start point to the end point.</returns>
        public static List<Segment> SplitArc(Data arc)
        {
            List<Segment> segments = new List<Segment>();
            Point start = new Point(arc.ShadowStartX, arc.ShadowStartY);
            Point end = new Point(arc.ShadowEndX, arc.ShadowEndY);
            Point center;
            bool clockwise;
            double startAngle;
            double sweep;
            if (arc.Type == Data.Shape.Circ)
            {
                center = new Point(arc.CircFrameCentX, arc.CircFrameCentY);
                clockwise = arc.CutDir == "CW";
                startAngle = Math.Atan2(start.Y - center.Y, start.X - center.X);
                sweep = 2 * Math.PI;
            }
            else if (arc.Type == Data.Shape.Arc)
            {
                center = new Point(arc.ArcCentX, arc.ArcCentY);
                clockwise = arc.ArcDir == "CW";
                startAngle = Math.Atan2(start.Y - center.Y, start.X - center.X);
                double endAngle = Math.Atan2(end.Y - center.Y, end.X - center.X);
                // The sweep runs from the start angle to the end angle in the arc's direction,
                // brought into [0, 2π).
                sweep = clockwise ? startAngle - endAngle : endAngle - startAngle;
                sweep = (sweep % (2 * Math.PI) + 2 * Math.PI) % (2 * Math.PI);
                if (sweep < 1e-9 && Math.Abs(arc.ArcAngle) > 180)
                {
                    sweep = 2 * Math.PI;
                }
            }
            else
            {
                segments.Add(new Segment(start.X, start.Y));
                segments.Add(new Segment(end.X, end.Y));
                return segments;
            }

            double radius = Math.Sqrt((start.X - center.X) * (start.X - center.X) + (start.Y - center.Y) * (start.Y - center.Y));
            int steps = Math.Max(1, (int)Math.Ceiling(sweep / (5 * Math.PI / 180)));
            for (int i = 0; i < steps; i++)
            {
                double angle = startAngle + (clockwise ? -sweep : sweep) * i / steps;
                segments.Add(new Segment(center.X + radius * Math.Cos(angle), center.Y + radius * Math.Sin(angle)));
            }
            segments.Add(new Segment(end.X, end.Y));
            return segments;
        }
    }
}
