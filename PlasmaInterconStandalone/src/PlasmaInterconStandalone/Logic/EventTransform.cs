using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Moves the geometry of events rigidly: rotation about a centre and mirroring about a line,
    /// as the rotate, mirror and nest copies need. Every position an event holds moves, screen and
    /// shadow values alike; lengths, radii and sweeps stay. A mirrored event runs the other way
    /// round, so its arc and frame directions and its kerf side are swapped too.
    /// </summary>
    public static class EventTransform
    {
        /// <summary>
        /// Rotates data (and its sub-events) in place by degrees counter-clockwise about center,
        /// and returns it.
        /// </summary>
        public static Data Rotate(Data data, Point center, double degrees)
        {
            double radians = Geometry.Radians(degrees);
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);
            return Apply(data, p => new Point(
                center.X + ((p.X - center.X) * cos) - ((p.Y - center.Y) * sin),
                center.Y + ((p.X - center.X) * sin) + ((p.Y - center.Y) * cos)), false);
        }

        /// <summary>
        /// Mirrors data (and its sub-events) in place about the line through linePoint at
        /// lineAngle degrees counter-clockwise from +X (90 gives the vertical line X =
        /// linePoint.X), and returns it.
        /// </summary>
        public static Data Mirror(Data data, Point linePoint, double lineAngle)
        {
            double radians = Geometry.Radians(lineAngle);
            Vector direction = new Vector(Math.Cos(radians), Math.Sin(radians));
            return Apply(data, p =>
            {
                Vector v = p - linePoint;
                double along = (v.X * direction.X) + (v.Y * direction.Y);
                return linePoint + (2 * along * direction) - v;
            }, true);
        }

        /// <summary>
        /// Rotates data (and its sub-events) in place by degrees counter-clockwise about the origin
        /// and then moves it by (offsetX, offsetY), and returns it.
        /// </summary>
        public static Data RotateAndMove(Data data, double degrees, double offsetX, double offsetY)
        {
            Rotate(data, new Point(), degrees);
            return Apply(data, p => new Point(p.X + offsetX, p.Y + offsetY), false);
        }

        /// <summary>
        /// Maps every position of data through map. Only the values that belong to the event's
        /// kind are mapped, as translating does (HelperFunctions.TranslateEvents).
        /// </summary>
        private static Data Apply(Data data, Func<Point, Point> map, bool mirrored)
        {
            Point start = map(new Point(data.StartX, data.StartY));
            Point end = map(new Point(data.EndX, data.EndY));
            Point shadowStart = map(new Point(data.ShadowStartX, data.ShadowStartY));
            Point shadowEnd = map(new Point(data.ShadowEndX, data.ShadowEndY));
            data.StartX = start.X;
            data.StartY = start.Y;
            data.EndX = end.X;
            data.EndY = end.Y;
            data.ShadowStartX = shadowStart.X;
            data.ShadowStartY = shadowStart.Y;
            data.ShadowEndX = shadowEnd.X;
            data.ShadowEndY = shadowEnd.Y;

            switch (data.Type)
            {
                case Data.Shape.Rapid:
                case Data.Shape.Line:
                    data.Angle = Geometry.Angle(1, shadowStart, shadowEnd);
                    break;
                case Data.Shape.Arc:
                    Point arcCenter = map(new Point(data.ArcCentX, data.ArcCentY));
                    Point arcMid = map(new Point(data.ArcMidX, data.ArcMidY));
                    data.ArcCentX = arcCenter.X;
                    data.ArcCentY = arcCenter.Y;
                    data.ArcMidX = arcMid.X;
                    data.ArcMidY = arcMid.Y;
                    data.EventBezierPoints = MapList(data.EventBezierPoints, map);
                    if (mirrored)
                    {
                        data.ArcDir = Opposite(data.ArcDir);
                    }
                    break;
                case Data.Shape.Circ:
                    Point circleCenter = map(new Point(data.CircFrameCentX, data.CircFrameCentY));
                    data.CircFrameCentX = circleCenter.X;
                    data.CircFrameCentY = circleCenter.Y;
                    data.EventBezierPoints = MapList(data.EventBezierPoints, map);
                    if (mirrored)
                    {
                        data.CutDir = Opposite(data.CutDir);
                    }
                    break;
                case Data.Shape.Rect:
                    Point rectPosition = map(new Point(data.RectFrameCentX, data.RectFrameCentY));
                    data.RectFrameCentX = rectPosition.X;
                    data.RectFrameCentY = rectPosition.Y;
                    data.RecCorners = MapCorners(data.RecCorners, map, mirrored);
                    data.ShadowRecCornersStart = MapCorners(data.ShadowRecCornersStart, map, mirrored);
                    data.ShadowRecCornersEnd = MapCorners(data.ShadowRecCornersEnd, map, mirrored);
                    data.ShadowRecCornersCent = MapCorners(data.ShadowRecCornersCent, map, mirrored);
                    if (data.RecCornersBezierPoints != null)
                    {
                        List<Point>[] curves = data.RecCornersBezierPoints.Select(points => MapList(points, map)).ToArray();
                        data.RecCornersBezierPoints = mirrored && curves.Length == 4 ? Enumerable.Reverse(curves).ToArray() : curves;
                    }
                    if (mirrored)
                    {
                        data.CutDir = Opposite(data.CutDir);
                    }
                    break;
                case Data.Shape.Bezier:
                    data.EventBezierPoints = MapList(data.EventBezierPoints, map);
                    break;
            }

            if (data.LeadInType != Constants.LeadType.None && data.LeadInLengthOrRadius > 0)
            {
                data.LeadInStart = map(data.LeadInStart);
                data.LeadInArcBezierPoints = MapList(data.LeadInArcBezierPoints, map);
            }
            if (data.LeadInType != Constants.LeadType.None && data.LeadOutLengthOrRadius > 0)
            {
                data.LeadOutEnd = map(data.LeadOutEnd);
                data.LeadOutArcBezierPoints = MapList(data.LeadOutArcBezierPoints, map);
            }
            if (data.ConnRad > 0)
            {
                data.ConnRadEnd = map(data.ConnRadEnd);
                data.ConnRadBezierPoints = MapList(data.ConnRadBezierPoints, map);
            }

            // The kerf lies on the other side of a mirrored path.
            if (mirrored)
            {
                if (data.KerfOff == "Left")
                {
                    data.KerfOff = "Right";
                }
                else if (data.KerfOff == "Right")
                {
                    data.KerfOff = "Left";
                }
            }

            if (data.SubEvents != null)
            {
                foreach (Data subEvent in data.SubEvents)
                {
                    Apply(subEvent, map, mirrored);
                }
            }
            return data;
        }

        private static List<Point> MapList(List<Point> points, Func<Point, Point> map)
        {
            return points?.Select(map).ToList();
        }

        /// <summary>
        /// The corners of a rectangle are numbered round it so that a CW cut passes them as 2, 3,
        /// 0, 1 and a CCW cut as 1, 0, 3, 2. A mirror turns the numbering round, so corner j takes
        /// the image of corner 3 - j: the mirrored frame, now cut the other way, then passes the
        /// images of the original corners in the original order.
        /// </summary>
        private static Point[] MapCorners(Point[] corners, Func<Point, Point> map, bool mirrored)
        {
            if (corners == null)
            {
                return null;
            }
            Point[] mapped = corners.Select(map).ToArray();
            return mirrored && mapped.Length == 4 ? Enumerable.Reverse(mapped).ToArray() : mapped;
        }

        private static string Opposite(string direction)
        {
            return direction == "CW" ? "CCW" : "CW";
        }
    }
}
