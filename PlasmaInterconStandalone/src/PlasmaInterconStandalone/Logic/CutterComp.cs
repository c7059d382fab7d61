using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Cutter compensation for the post. The job is flattened into the order it is cut in
    /// (sub-programs expanded, skipped events and group markers left out, Beziers turned into
    /// lines), every cut whose kerf offset is Left or Right is moved by half the kerf width to that
    /// side of its direction of travel, and cuts that met before are joined again. Only the values
    /// the post reads are moved: the Shadow points, arc centres and radii, frame corners and
    /// diameters, the connecting radius and the leads. Events with no offset keep their geometry;
    /// a rapid next to a moved cut is re-aimed at the cut's new start or end.
    /// </summary>
    public class CutterComp
    {
        /// <summary>
        /// Lengths below this count as zero.
        /// </summary>
        private const double Tiny = 1e-9;

        private readonly double halfKerf;
        private readonly int lookAhead;
        private readonly double gapTolerance;

        /// <summary>
        /// Works out the offset job from a snapshot of the data set; the data set itself is not
        /// changed.
        /// </summary>
        /// <param name="data">The job's top-level events.</param>
        /// <param name="kerfWidth">The kerf width; cuts are moved by half of it.</param>
        /// <param name="bezierTolerance">How far the lines a Bezier becomes may stray from the curve.</param>
        /// <param name="lookAhead">How many following cuts an inside corner may be joined across.</param>
        /// <param name="gapTolerance">How close an end and a start must be to count as meeting.</param>
        public CutterComp(List<Data> data, double kerfWidth, double bezierTolerance, int lookAhead, double gapTolerance)
        {
            halfKerf = kerfWidth / 2.0;
            this.lookAhead = Math.Max(1, lookAhead);
            this.gapTolerance = Math.Max(gapTolerance, Tiny);

            List<Data> events = Flatten(data, bezierTolerance);
            List<Data> original = events.Select(e => e.Clone()).ToList();
            for (int i = 0; i < events.Count; i++)
            {
                if (Side(events[i]) != 0 && halfKerf > 0)
                {
                    Offset(events[i], Side(events[i]) * halfKerf);
                    FollowRapids(events, original, i);
                }
            }
            OffsetData = Join(events, original);
        }

        /// <summary>
        /// The job in cutting order with every Left or Right cut offset, as the post writes it.
        /// </summary>
        public List<Data> OffsetData { get; set; }

        /// <summary>
        /// Clones the events, expands groups and sub-programs with their post comments, leaves out
        /// skipped events and group markers, and replaces each Bezier by lines that stay within
        /// <paramref name="bezierTolerance"/> of it. Lines made from a Bezier take the fourth-axis
        /// value of the line or rapid before them.
        /// </summary>
        internal static List<Data> Flatten(List<Data> data, double bezierTolerance)
        {
            List<Data> ret = new List<Data>();
            double rotary = 0;
            foreach (Data e in HelperFunctions.InlineSubEventsWithComments(data.Select(d => d.Clone()).ToList()))
            {
                if (e.SkipEvent || e.Type == Data.Shape.Group || e.Type == Data.Shape.GroupEnd)
                {
                    continue;
                }
                if (e.Type == Data.Shape.Bezier)
                {
                    e.RotDecDegrees = rotary;
                    ret.AddRange(BezierToLines(e, bezierTolerance));
                    continue;
                }
                if (e.Type == Data.Shape.Rapid || e.Type == Data.Shape.Line)
                {
                    rotary = e.RotDecDegrees;
                }
                ret.Add(e);
            }
            return ret;
        }

        /// <summary>
        /// Where the cut begins: the shadow start.
        /// </summary>
        internal static Point Start(Data e)
        {
            return new Point(e.ShadowStartX, e.ShadowStartY);
        }

        /// <summary>
        /// Where the cut's own path ends: the shadow end.
        /// </summary>
        internal static Point End(Data e)
        {
            return new Point(e.ShadowEndX, e.ShadowEndY);
        }

        /// <summary>
        /// Whether a connecting radius follows the cut's end.
        /// </summary>
        internal static bool HasConnRad(Data e)
        {
            return e.ConnRad > 0 && e.ConnRadBezierPoints.Count > 0;
        }

        /// <summary>
        /// Where the cut ends before its lead-out: the connecting radius end if there is one.
        /// </summary>
        internal static Point Exit(Data e)
        {
            return HasConnRad(e) ? e.ConnRadEnd : End(e);
        }

        /// <summary>
        /// Whether a frame only marks its centre or corners.
        /// </summary>
        internal static bool IsMarking(Data e)
        {
            return (e.Type == Data.Shape.Circ || e.Type == Data.Shape.Rect) && e.FrameType == Constants.FrameTypes.Marking;
        }

        /// <summary>
        /// Whether the cut has a lead-in (a lead type and a positive length).
        /// </summary>
        internal static bool HasLeadIn(Data e)
        {
            return e.LeadInType != Constants.LeadType.None && e.LeadInLengthOrRadius > 0 && !IsMarking(e);
        }

        /// <summary>
        /// Whether the cut has a lead-out; as everywhere else, the lead-in type decides it.
        /// </summary>
        internal static bool HasLeadOut(Data e)
        {
            return e.LeadInType != Constants.LeadType.None && e.LeadOutLengthOrRadius > 0 && !IsMarking(e);
        }

        /// <summary>
        /// Where the torch comes down: the lead-in start, or the start.
        /// </summary>
        internal static Point Entry(Data e)
        {
            return HasLeadIn(e) ? e.LeadInStart : Start(e);
        }

        /// <summary>
        /// Where the torch goes up: the lead-out end, or the exit.
        /// </summary>
        internal static Point Leave(Data e)
        {
            return HasLeadOut(e) ? e.LeadOutEnd : Exit(e);
        }

        /// <summary>
        /// The circle that leaves <paramref name="start"/> towards <paramref name="control"/> (the
        /// first Bezier control point, which lies on the tangent) and passes through
        /// <paramref name="end"/>. False when the three points give no arc.
        /// </summary>
        internal static bool ArcThrough(Point start, Point control, Point end, out Point centre, out bool clockwise)
        {
            Vector tangent = control - start;
            Vector chord = end - start;
            double cross = Vector.CrossProduct(tangent, chord);
            centre = start;
            clockwise = cross < 0;
            if (tangent.Length < Tiny || chord.Length < Tiny || Math.Abs(cross) < Tiny * tangent.Length * chord.Length)
            {
                return false;
            }
            Vector normal = new Vector(-tangent.Y, tangent.X);
            normal.Normalize();
            centre = start + normal * (chord.LengthSquared / (2 * (chord * normal)));
            return true;
        }

        /// <summary>
        /// +1 for a cut offset to the left of its travel, -1 to the right, 0 for no offset.
        /// </summary>
        private static int Side(Data e)
        {
            if ((e.Type != Data.Shape.Line && e.Type != Data.Shape.Arc && e.Type != Data.Shape.Circ && e.Type != Data.Shape.Rect) || IsMarking(e))
            {
                return 0;
            }
            return e.KerfOff == "Left" ? 1 : e.KerfOff == "Right" ? -1 : 0;
        }

        private static void SetStart(Data e, Point p)
        {
            e.ShadowStartX = p.X;
            e.ShadowStartY = p.Y;
        }

        private static void SetEnd(Data e, Point p)
        {
            e.ShadowEndX = p.X;
            e.ShadowEndY = p.Y;
        }

        private static Point Scale(Point p, Point centre, double factor)
        {
            return centre + (p - centre) * factor;
        }

        private static List<Point> Scale(List<Point> points, Point centre, double factor)
        {
            return points.Select(p => Scale(p, centre, factor)).ToList();
        }

        /// <summary>
        /// Moves one cut by <paramref name="d"/> to the left of its travel (to the right when
        /// negative): lines in parallel, arcs and circles about their centre, rectangles outwards or
        /// inwards, and the connecting radius about its own centre. The leads move with the point
        /// they meet.
        /// </summary>
        private void Offset(Data e, double d)
        {
            Point oldStart = Start(e);
            Point oldEnd = End(e);
            Point oldExit = Exit(e);
            switch (e.Type)
            {
                case Data.Shape.Line:
                    {
                        Vector dir = oldEnd - oldStart;
                        if (dir.Length < Tiny)
                        {
                            break;
                        }
                        dir.Normalize();
                        Vector v = new Vector(-dir.Y, dir.X) * d;
                        SetStart(e, oldStart + v);
                        SetEnd(e, oldEnd + v);
                    }
                    break;
                case Data.Shape.Arc:
                    {
                        // Left of a clockwise arc is outside it, so its radius grows.
                        Point centre = new Point(e.ArcCentX, e.ArcCentY);
                        double r = (oldStart - centre).Length;
                        double factor = r < Tiny ? 1 : Math.Max(r + (e.ArcDir == "CW" ? d : -d), Tiny) / r;
                        SetStart(e, Scale(oldStart, centre, factor));
                        SetEnd(e, Scale(oldEnd, centre, factor));
                        Point mid = Scale(new Point(e.ArcMidX, e.ArcMidY), centre, factor);
                        e.ArcMidX = mid.X;
                        e.ArcMidY = mid.Y;
                        e.ArcRad = r * factor;
                        e.EventBezierPoints = Scale(e.EventBezierPoints, centre, factor);
                    }
                    break;
                case Data.Shape.Circ:
                    {
                        Point centre = new Point(e.CircFrameCentX, e.CircFrameCentY);
                        double r = (oldStart - centre).Length;
                        double factor = r < Tiny ? 1 : Math.Max(r + (e.CutDir == "CW" ? d : -d), Tiny) / r;
                        SetStart(e, Scale(oldStart, centre, factor));
                        SetEnd(e, Scale(oldEnd, centre, factor));
                        e.CircFrameDia = 2 * r * factor;
                        e.EventBezierPoints = Scale(e.EventBezierPoints, centre, factor);
                    }
                    break;
                case Data.Shape.Rect:
                    OffsetRect(e, e.CutDir == "CW" ? d : -d);
                    break;
            }

            if (HasConnRad(e) && ArcThrough(oldEnd, e.ConnRadBezierPoints[0], e.ConnRadEnd, out Point filletCentre, out bool filletClockwise))
            {
                double r = (oldEnd - filletCentre).Length;
                double r2 = r + (filletClockwise ? d : -d);
                if (r2 > Tiny)
                {
                    e.ConnRadBezierPoints = Scale(e.ConnRadBezierPoints, filletCentre, r2 / r);
                    e.ConnRadEnd = Scale(e.ConnRadEnd, filletCentre, r2 / r);
                    e.ConnRad = r2;
                }
                else
                {
                    // An inside corner rounded by less than half the kerf becomes a plain corner,
                    // which the join closes.
                    e.ConnRad = 0;
                    e.ConnRadBezierPoints = new List<Point>();
                }
            }

            if (HasLeadIn(e))
            {
                Vector v = Start(e) - oldStart;
                e.LeadInStart += v;
                e.LeadInArcBezierPoints = e.LeadInArcBezierPoints.Select(p => p + v).ToList();
            }
            if (HasLeadOut(e))
            {
                Vector v = Exit(e) - oldExit;
                e.LeadOutEnd += v;
                e.LeadOutArcBezierPoints = e.LeadOutArcBezierPoints.Select(p => p + v).ToList();
            }
        }

        /// <summary>
        /// Grows a rectangle frame by <paramref name="grow"/> on every side (shrinks it when
        /// negative). The corners are taken in order round the frame, so each moves along its two
        /// sides; rounded corners keep their centres and change their radius, and become sharp
        /// when the radius would vanish.
        /// </summary>
        private static void OffsetRect(Data e, double grow)
        {
            Point[] corners = e.RecCorners;
            Point[] moved = new Point[4];
            for (int i = 0; i < 4; i++)
            {
                Vector a = corners[i] - corners[(i + 1) % 4];
                Vector b = corners[i] - corners[(i + 3) % 4];
                if (a.Length > Tiny)
                {
                    a.Normalize();
                }
                if (b.Length > Tiny)
                {
                    b.Normalize();
                }
                moved[i] = corners[i] + (a + b) * grow;
            }
            SetStart(e, MoveOnRect(corners, moved, Start(e), grow));
            SetEnd(e, MoveOnRect(corners, moved, End(e), grow));

            double r = e.RectFrameCornRad;
            double r2 = r + grow;
            if (r > 0 && r2 > Tiny)
            {
                for (int i = 0; i < 4; i++)
                {
                    e.ShadowRecCornersStart[i] = Scale(e.ShadowRecCornersStart[i], e.ShadowRecCornersCent[i], r2 / r);
                    e.ShadowRecCornersEnd[i] = Scale(e.ShadowRecCornersEnd[i], e.ShadowRecCornersCent[i], r2 / r);
                    e.RecCornersBezierPoints[i] = Scale(e.RecCornersBezierPoints[i], e.ShadowRecCornersCent[i], r2 / r);
                }
                e.RectFrameCornRad = r2;
            }
            else
            {
                e.RectFrameCornRad = 0;
            }
            e.RecCorners = moved;
            e.RectFrameLength += 2 * grow;
            e.RectFrameWidth += 2 * grow;
        }

        /// <summary>
        /// Moves a point of a rectangle's outline outwards by <paramref name="grow"/>: a corner to
        /// its moved corner, a point on a side square to that side.
        /// </summary>
        private static Point MoveOnRect(Point[] corners, Point[] moved, Point p, double grow)
        {
            int side = 0;
            double best = double.MaxValue;
            for (int i = 0; i < 4; i++)
            {
                if ((p - corners[i]).Length < Tiny * 1000)
                {
                    return moved[i];
                }
                Vector s = corners[(i + 1) % 4] - corners[i];
                double t = s.LengthSquared < Tiny ? 0 : Math.Max(0, Math.Min(1, ((p - corners[i]) * s) / s.LengthSquared));
                double dist = (p - (corners[i] + s * t)).Length;
                if (dist < best)
                {
                    best = dist;
                    side = i;
                }
            }
            Vector along = corners[(side + 1) % 4] - corners[side];
            Vector normal = new Vector(-along.Y, along.X);
            if (normal.Length < Tiny)
            {
                return p;
            }
            normal.Normalize();
            Point centre = corners[0] + (corners[2] - corners[0]) / 2;
            if (normal * (p - centre) < 0)
            {
                normal = -normal;
            }
            return p + normal * grow;
        }

        /// <summary>
        /// Points a rapid before or after a moved cut at the cut's new entry or leave point, when
        /// it pointed at the old one.
        /// </summary>
        private void FollowRapids(List<Data> events, List<Data> original, int i)
        {
            if (i > 0 && events[i - 1].Type == Data.Shape.Rapid && (End(events[i - 1]) - Entry(original[i])).Length <= gapTolerance)
            {
                SetEnd(events[i - 1], Entry(events[i]));
            }
            if (i + 1 < events.Count && events[i + 1].Type == Data.Shape.Rapid && (Start(events[i + 1]) - Leave(original[i])).Length <= gapTolerance)
            {
                SetStart(events[i + 1], Leave(events[i]));
            }
        }

        /// <summary>
        /// Whether cut j followed on from cut i before the offset: both lines or arcs, at least one
        /// offset, no lead between them, and i's exit within the gap tolerance of j's start.
        /// </summary>
        private bool Chained(List<Data> original, int i, int j)
        {
            Data a = original[i];
            Data b = original[j];
            return (a.Type == Data.Shape.Line || a.Type == Data.Shape.Arc)
                && (b.Type == Data.Shape.Line || b.Type == Data.Shape.Arc)
                && (Side(a) != 0 || Side(b) != 0)
                && !HasLeadOut(a) && !HasLeadIn(b)
                && (Exit(a) - Start(b)).Length <= gapTolerance;
        }

        /// <summary>
        /// Builds the result in order, closing each gap or overlap the offset left between two cuts
        /// that met before, including the corner where a closed run of cuts ends at its own start.
        /// </summary>
        private List<Data> Join(List<Data> events, List<Data> original)
        {
            List<Data> result = new List<Data>();
            double rotary = 0;
            int chainStart = 0;
            int resultChainStart = 0;
            bool chained = false;
            int i = 0;
            while (i < events.Count)
            {
                if (!chained)
                {
                    chainStart = i;
                    resultChainStart = result.Count;
                }
                result.Add(events[i]);
                if (events[i].Type == Data.Shape.Rapid || events[i].Type == Data.Shape.Line)
                {
                    rotary = events[i].RotDecDegrees;
                }
                int next = i + 1;
                chained = next < events.Count && Chained(original, i, next);
                if (chained)
                {
                    next = JoinPair(events, original, i, next, result, rotary);
                }
                else if (i != chainStart && Chained(original, i, chainStart))
                {
                    // The run closes on itself: its last cut is joined to its first, and the rapid
                    // to the first follows the first cut's new start.
                    Point oldStart = Start(events[chainStart]);
                    JoinPair(events, original, i, chainStart, result, rotary);
                    Data before = resultChainStart > 0 ? result[resultChainStart - 1] : null;
                    if (before != null && before.Type == Data.Shape.Rapid && (End(before) - oldStart).Length <= gapTolerance)
                    {
                        SetEnd(before, Start(events[chainStart]));
                    }
                }
                i = next;
            }
            return result;
        }

        /// <summary>
        /// Joins cut i to cut j (the next one, or the first of a closed run) and returns the index
        /// of the next cut to keep. An inside corner is trimmed to where the offset cuts cross,
        /// looking up to the look-ahead count of cuts on for one that is not used up when j is
        /// the next cut. An outside corner turning by at most a
        /// right angle is extended to a sharp corner; a sharper one is rounded by an arc of half
        /// the kerf about the old corner. Anything else is closed by a straight line.
        /// </summary>
        private int JoinPair(List<Data> events, List<Data> original, int i, int j, List<Data> result, double rotary)
        {
            Data a = events[i];
            Data b = events[j];
            Point aEnd = Exit(a);
            Point bStart = Start(b);
            if ((aEnd - bStart).Length <= gapTolerance)
            {
                return i + 1;
            }
            int side = Side(a);
            if (side == 0 || Side(b) != side || HasConnRad(a))
            {
                result.Add(Connector(a, aEnd, bStart, rotary));
                return i + 1;
            }

            Point corner = End(original[i]);
            Vector ta = Tangent(original[i], corner);
            Vector tb = Tangent(original[j], Start(original[j]));
            if (side * Vector.CrossProduct(ta, tb) > 0)
            {
                int last = j == i + 1 ? Math.Min(events.Count - 1, i + lookAhead) : j;
                for (int k = j; k <= last; k++)
                {
                    if (k > j && (!Chained(original, k - 1, k) || Side(events[k]) != side))
                    {
                        break;
                    }
                    Point? x = Intersect(a, events[k], Start(original[k]));
                    if (x.HasValue && !UsedUp(events[k], x.Value))
                    {
                        SetEnd(a, x.Value);
                        SetStart(events[k], x.Value);
                        return k;
                    }
                }
                result.Add(Connector(a, aEnd, bStart, rotary));
                return i + 1;
            }

            if (ta * tb >= 0)
            {
                Point? x = Intersect(a, b, corner);
                if (x.HasValue && (x.Value - corner).Length <= 2 * halfKerf)
                {
                    SetEnd(a, x.Value);
                    SetStart(b, x.Value);
                    return i + 1;
                }
            }
            Data arc = Connector(a, aEnd, bStart, rotary);
            arc.Type = Data.Shape.Arc;
            arc.ArcCentX = corner.X;
            arc.ArcCentY = corner.Y;
            arc.ArcRad = halfKerf;
            arc.ArcDir = side > 0 ? "CW" : "CCW";
            result.Add(arc);
            return i + 1;
        }

        /// <summary>
        /// A line with no offset from <paramref name="from"/> to <paramref name="to"/>, cut at the
        /// feed-rate override of <paramref name="cut"/>.
        /// </summary>
        private static Data Connector(Data cut, Point from, Point to, double rotary)
        {
            Data line = new Data();
            line.Type = Data.Shape.Line;
            line.KerfOff = "Center";
            line.FeedrateOverridePercentage = cut.FeedrateOverridePercentage;
            line.RotDecDegrees = rotary;
            line.StartX = line.ShadowStartX = from.X;
            line.StartY = line.ShadowStartY = from.Y;
            line.EndX = line.ShadowEndX = to.X;
            line.EndY = line.ShadowEndY = to.Y;
            return line;
        }

        /// <summary>
        /// The direction of travel of a line or arc at a point of it.
        /// </summary>
        private static Vector Tangent(Data e, Point at)
        {
            if (e.Type == Data.Shape.Arc)
            {
                Vector r = at - new Point(e.ArcCentX, e.ArcCentY);
                return e.ArcDir == "CW" ? new Vector(r.Y, -r.X) : new Vector(-r.Y, r.X);
            }
            return End(e) - Start(e);
        }

        /// <summary>
        /// Where the line or circle of <paramref name="a"/> crosses that of <paramref name="b"/>,
        /// the crossing nearest <paramref name="near"/>; null when they do not cross.
        /// </summary>
        private static Point? Intersect(Data a, Data b, Point near)
        {
            List<Point> points = new List<Point>();
            if (a.Type == Data.Shape.Line && b.Type == Data.Shape.Line)
            {
                Vector da = End(a) - Start(a);
                Vector db = End(b) - Start(b);
                double den = Vector.CrossProduct(da, db);
                if (Math.Abs(den) > Tiny * da.Length * db.Length)
                {
                    points.Add(Start(a) + da * (Vector.CrossProduct(Start(b) - Start(a), db) / den));
                }
            }
            else if (a.Type == Data.Shape.Arc && b.Type == Data.Shape.Arc)
            {
                Point ca = new Point(a.ArcCentX, a.ArcCentY);
                Point cb = new Point(b.ArcCentX, b.ArcCentY);
                double ra = (Start(a) - ca).Length;
                double rb = (Start(b) - cb).Length;
                Vector between = cb - ca;
                double dist = between.Length;
                if (dist > Tiny && dist <= ra + rb && dist >= Math.Abs(ra - rb))
                {
                    double along = (ra * ra - rb * rb + dist * dist) / (2 * dist);
                    double h = Math.Sqrt(Math.Max(0, ra * ra - along * along));
                    Point foot = ca + between * (along / dist);
                    Vector across = new Vector(-between.Y, between.X) * (h / dist);
                    points.Add(foot + across);
                    points.Add(foot - across);
                }
            }
            else
            {
                Data line = a.Type == Data.Shape.Line ? a : b;
                Data arc = a.Type == Data.Shape.Line ? b : a;
                Point centre = new Point(arc.ArcCentX, arc.ArcCentY);
                double r = (Start(arc) - centre).Length;
                Vector dir = End(line) - Start(line);
                Vector f = Start(line) - centre;
                double qa = dir * dir;
                double qb = 2 * (f * dir);
                double qc = f * f - r * r;
                double disc = qb * qb - 4 * qa * qc;
                if (qa > Tiny && disc >= 0)
                {
                    points.Add(Start(line) + dir * ((-qb + Math.Sqrt(disc)) / (2 * qa)));
                    points.Add(Start(line) + dir * ((-qb - Math.Sqrt(disc)) / (2 * qa)));
                }
            }
            if (points.Count == 0)
            {
                return null;
            }
            return points.OrderBy(p => (p - near).Length).First();
        }

        /// <summary>
        /// Whether <paramref name="x"/> lies past the end of cut <paramref name="e"/>, so that
        /// trimming its start to <paramref name="x"/> would leave nothing of it.
        /// </summary>
        private static bool UsedUp(Data e, Point x)
        {
            if (e.Type == Data.Shape.Line)
            {
                Vector dir = End(e) - Start(e);
                return dir.LengthSquared < Tiny || ((x - Start(e)) * dir) / dir.LengthSquared >= 1;
            }
            Point centre = new Point(e.ArcCentX, e.ArcCentY);
            double turn = e.ArcDir == "CW" ? -1 : 1;
            double a0 = Math.Atan2(e.ShadowStartY - centre.Y, e.ShadowStartX - centre.X);
            double sweep = Positive(turn * (Math.Atan2(e.ShadowEndY - centre.Y, e.ShadowEndX - centre.X) - a0));
            if (sweep < Tiny)
            {
                sweep = 2 * Math.PI;
            }
            double at = Positive(turn * (Math.Atan2(x.Y - centre.Y, x.X - centre.X) - a0));
            // A point a little before the start wraps round to near a full turn; it is not past
            // the end.
            return at > sweep && at - sweep < 2 * Math.PI - at;
        }

        /// <summary>
        /// An angle brought into [0, 2π).
        /// </summary>
        private static double Positive(double angle)
        {
            angle %= 2 * Math.PI;
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        /// <summary>
        /// The lines a Bezier event is cut as. Its points are read as the drawing reads them:
        /// cubic segments when their count divides by three, quadratic pairs otherwise. The first
        /// line keeps the event's lead-in and comment, the last its lead-out and connecting radius.
        /// </summary>
        private static List<Data> BezierToLines(Data bezier, double tolerance)
        {
            List<Point> points = new List<Point> { Start(bezier) };
            List<Point> controls = bezier.EventBezierPoints;
            int step = controls.Count % 3 == 0 ? 3 : 2;
            int k = 0;
            for (; k + step <= controls.Count; k += step)
            {
                List<Point> segment = new List<Point> { points[points.Count - 1] };
                segment.AddRange(controls.GetRange(k, step));
                Subdivide(segment, Math.Max(tolerance, 1e-6), points, 0);
            }
            for (; k < controls.Count; k++)
            {
                points.Add(controls[k]);
            }

            List<Data> lines = new List<Data>();
            for (int j = 1; j < points.Count; j++)
            {
                Data line = bezier.Clone();
                line.Type = Data.Shape.Line;
                line.EventBezierPoints = new List<Point>();
                line.StartX = line.ShadowStartX = points[j - 1].X;
                line.StartY = line.ShadowStartY = points[j - 1].Y;
                line.EndX = line.ShadowEndX = points[j].X;
                line.EndY = line.ShadowEndY = points[j].Y;
                if (j > 1)
                {
                    line.LeadInLengthOrRadius = 0;
                    line.PostComment = "";
                }
                if (j < points.Count - 1)
                {
                    line.LeadOutLengthOrRadius = 0;
                    line.ConnRad = 0;
                    line.ConnRadBezierPoints = new List<Point>();
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// Adds the end points of the lines that follow one Bezier segment (its start, then its
        /// control points) within <paramref name="tolerance"/>, halving it until every control
        /// point lies that close to the chord.
        /// </summary>
        private static void Subdivide(List<Point> segment, double tolerance, List<Point> output, int depth)
        {
            Point first = segment[0];
            Point last = segment[segment.Count - 1];
            Vector chord = last - first;
            double flatness = 0;
            for (int i = 1; i < segment.Count - 1; i++)
            {
                Vector off = segment[i] - first;
                double dist = chord.Length < Tiny ? off.Length : Math.Abs(Vector.CrossProduct(chord, off)) / chord.Length;
                flatness = Math.Max(flatness, dist);
            }
            if (flatness <= tolerance || depth >= 10)
            {
                output.Add(last);
                return;
            }

            // De Casteljau at one half: the left half collects the first point of every level,
            // the right half the last.
            List<Point> left = new List<Point>();
            List<Point> right = new List<Point>();
            List<Point> level = segment;
            while (level.Count > 0)
            {
                left.Add(level[0]);
                right.Insert(0, level[level.Count - 1]);
                List<Point> nextLevel = new List<Point>();
                for (int i = 0; i + 1 < level.Count; i++)
                {
                    nextLevel.Add(level[i] + (level[i + 1] - level[i]) / 2);
                }
                level = nextLevel;
            }
            Subdivide(left, tolerance, output, depth + 1);
            Subdivide(right, tolerance, output, depth + 1);
        }
    }
}
