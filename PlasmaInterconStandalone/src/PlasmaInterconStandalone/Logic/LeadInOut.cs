using System;
using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Works out the lead-in and lead-out of a cut event from its drawn (shadow) geometry, its
    /// LeadInType (which gives the shape of both leads), LeadInDir (the side both leads lie on) and
    /// the two lengths or radii.
    /// <para/>
    /// The side is that of LeadInDir: CW puts the leads on the right of the direction of travel,
    /// CCW on the left (the side a clockwise or counter-clockwise lead arc turns round), Inside on
    /// the side of the arc's centre or the frame's inside, and anything else on the right.
    /// <list type="bullet">
    /// <item>Tangential: a straight lead in line with the cut, ending at its start or going on
    /// from its end.</item>
    /// <item>Perpendicular: a straight lead square to the cut, from or to the side.</item>
    /// <item>Arc: a quarter circle of the given radius on the side, tangent to the cut where it
    /// meets it.</item>
    /// </list>
    /// A line or arc with a connecting radius (ConnRad) and a perpendicular lead-out turns into
    /// the lead-out through a quarter circle of that radius; the lead-out then starts at its end,
    /// ConnRadEnd. In every other case ConnRadEnd is the cut's end and there is no connecting curve.
    /// </summary>
    public static class LeadInOut
    {
        /// <summary>
        /// Fills LeadInStart, LeadInArcBezierPoints, LeadOutEnd, LeadOutArcBezierPoints, LeadOutDir,
        /// ConnRadEnd and ConnRadBezierPoints of data from its shadow geometry and returns it. A
        /// missing lead (type None or length 0) leaves its point on the cut's start or end and its
        /// Bezier list empty.
        /// </summary>
        public static Data CalculateLeadInOut(Data data)
        {
            Point start = new Point(data.ShadowStartX, data.ShadowStartY);
            Point end = new Point(data.ShadowEndX, data.ShadowEndY);
            Vector startTangent = StartTangent(data);
            Vector endTangent = EndTangent(data);
            bool rightSide = IsRightSide(data);

            data.LeadOutDir = rightSide ? "CW" : "CCW";
            data.LeadInStart = start;
            data.LeadInArcBezierPoints = new List<Point>();
            data.LeadOutEnd = end;
            data.LeadOutArcBezierPoints = new List<Point>();
            data.ConnRadEnd = end;
            data.ConnRadBezierPoints = new List<Point>();

            // Marking frames are not cut, so they get no leads.
            if (data.LeadInType == Constants.LeadType.None || ((data.Type == Data.Shape.Circ || data.Type == Data.Shape.Rect) && data.FrameType == Constants.FrameTypes.Marking))
            {
                return data;
            }

            // A circle frame no wider than the Lead In/Out From Center Diameter setting is entered
            // from its centre and left back to it, in straight leads whatever the lead type (their
            // Bezier points lie on the line, so they are drawn and posted straight).
            if (data.Type == Data.Shape.Circ && data.CircFrameDia <= MainWindow.mainWindow.Context.LeadInOutFromCenterDia)
            {
                Point center = new Point(data.CircFrameCentX, data.CircFrameCentY);
                if (data.LeadInLengthOrRadius > 0)
                {
                    data.LeadInStart = center;
                    data.LeadInArcBezierPoints = new List<Point> { center, start, start };
                }
                if (data.LeadOutLengthOrRadius > 0)
                {
                    data.LeadOutEnd = center;
                    data.LeadOutArcBezierPoints = new List<Point> { end, center, center };
                }
                return data;
            }

            if (data.LeadInLengthOrRadius > 0)
            {
                double length = data.LeadInLengthOrRadius;
                Vector side = SideNormal(startTangent, rightSide);

                switch (data.LeadInType)
                {
                    case Constants.LeadType.Tangential:
                        data.LeadInStart = start - (length * startTangent);
                        break;
                    case Constants.LeadType.Perpendicular:
                        data.LeadInStart = start + (length * side);
                        break;
                    case Constants.LeadType.Arc:
                        Point center = start + (length * side);
                        data.LeadInStart = center - (length * startTangent);
                        data.LeadInArcBezierPoints = ArcCalc.CalculateBezierPoints(center, data.LeadInStart, start, length, 90, rightSide);
                        break;
                }
            }

            if (data.LeadOutLengthOrRadius > 0)
            {
                double length = data.LeadOutLengthOrRadius;
                Point from = end;
                Vector tangent = endTangent;
                Vector side = SideNormal(tangent, rightSide);

                if (data.ConnRad > 0 && data.LeadInType == Constants.LeadType.Perpendicular && (data.Type == Data.Shape.Line || data.Type == Data.Shape.Arc))
                {
                    // The connecting radius turns the cut a quarter circle towards the side, so it
                    // then runs along the perpendicular lead-out.
                    Point connCenter = end + (data.ConnRad * side);
                    data.ConnRadEnd = connCenter + (data.ConnRad * tangent);
                    data.ConnRadBezierPoints = ArcCalc.CalculateBezierPoints(connCenter, end, data.ConnRadEnd, data.ConnRad, 90, rightSide);
                    from = data.ConnRadEnd;
                }

                switch (data.LeadInType)
                {
                    case Constants.LeadType.Tangential:
                        data.LeadOutEnd = from + (length * tangent);
                        break;
                    case Constants.LeadType.Perpendicular:
                        data.LeadOutEnd = from + (length * side);
                        break;
                    case Constants.LeadType.Arc:
                        Point center = from + (length * side);
                        data.LeadOutEnd = center + (length * tangent);
                        data.LeadOutArcBezierPoints = ArcCalc.CalculateBezierPoints(center, from, data.LeadOutEnd, length, 90, rightSide);
                        break;
                }
            }

            return data;
        }

        /// <summary>
        /// Whether the leads lie on the right of the direction of travel.
        /// </summary>
        private static bool IsRightSide(Data data)
        {
            switch (data.LeadInDir)
            {
                case Constants.Direction.CCW:
                    return false;
                case Constants.Direction.Inside:
                    // The inside of a CW frame or the centre of a CW arc is on the right.
                    if (data.Type == Data.Shape.Arc)
                    {
                        return data.ArcDir == "CW";
                    }

                    if (data.Type == Data.Shape.Circ || data.Type == Data.Shape.Rect)
                    {
                        return data.CutDir == "CW";
                    }

                    return true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// The unit normal of tangent on the chosen side.
        /// </summary>
        private static Vector SideNormal(Vector tangent, bool rightSide)
        {
            Vector left = new Vector(-tangent.Y, tangent.X);
            return rightSide ? -left : left;
        }

        /// <summary>
        /// The unit direction of travel where the cut starts.
        /// </summary>
        private static Vector StartTangent(Data data)
        {
            Point start = new Point(data.ShadowStartX, data.ShadowStartY);

            switch (data.Type)
            {
                case Data.Shape.Rect:
                    Point firstCorner = data.CutDir == "CW" ? data.ShadowRecCornersStart[2] : data.ShadowRecCornersStart[1];
                    return Unit(firstCorner - start, data.CutDir == "CW" ? new Vector(1, 0) : new Vector(-1, 0));
                case Data.Shape.Circ:
                    return CircleTangent(data, start);
                case Data.Shape.Arc:
                case Data.Shape.Bezier:
                    if (data.EventBezierPoints.Count > 0)
                    {
                        // The first control point lies along the tangent at the start.
                        return Unit(data.EventBezierPoints[0] - start, Fallback(data));
                    }

                    return Fallback(data);
                default:
                    return Fallback(data);
            }
        }

        /// <summary>
        /// The unit direction of travel where the cut ends.
        /// </summary>
        private static Vector EndTangent(Data data)
        {
            Point end = new Point(data.ShadowEndX, data.ShadowEndY);

            switch (data.Type)
            {
                case Data.Shape.Rect:
                    Point lastCorner = data.CutDir == "CW" ? data.ShadowRecCornersEnd[1] : data.ShadowRecCornersEnd[2];
                    return Unit(end - lastCorner, data.CutDir == "CW" ? new Vector(1, 0) : new Vector(-1, 0));
                case Data.Shape.Circ:
                    return CircleTangent(data, end);
                case Data.Shape.Arc:
                case Data.Shape.Bezier:
                    if (data.EventBezierPoints.Count > 1)
                    {
                        // The last control point lies along the tangent at the end.
                        return Unit(end - data.EventBezierPoints[data.EventBezierPoints.Count - 2], Fallback(data));
                    }

                    return Fallback(data);
                default:
                    return Fallback(data);
            }
        }

        /// <summary>
        /// The unit direction of travel of a circle frame at point, square to the radius and turned
        /// by CutDir (reversing a circle only flips CutDir, so its Bezier points cannot tell). The
        /// centre is moved by the same offset as the shadow start.
        /// </summary>
        private static Vector CircleTangent(Data data, Point point)
        {
            Point center = new Point(data.CircFrameCentX + data.ShadowStartX - data.StartX, data.CircFrameCentY + data.ShadowStartY - data.StartY);
            Vector radial = Unit(point - center, new Vector(0, 1));
            return data.CutDir == "CW" ? new Vector(radial.Y, -radial.X) : new Vector(-radial.Y, radial.X);
        }

        /// <summary>
        /// The direction from start to end, or +X when they coincide.
        /// </summary>
        private static Vector Fallback(Data data)
        {
            Vector chord = new Vector(data.ShadowEndX - data.ShadowStartX, data.ShadowEndY - data.ShadowStartY);
            return Unit(chord, new Vector(1, 0));
        }

        /// <summary>
        /// vector scaled to length 1, or fallback when it is too short to have a direction.
        /// </summary>
        private static Vector Unit(Vector vector, Vector fallback)
        {
            double length = vector.Length;
            if (length < 1e-12 || double.IsNaN(length))
            {
                return fallback;
            }

            return vector / length;
        }
    }
}
