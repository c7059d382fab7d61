using System;
using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The arc menu. An arc starts where the event before it ends (StartPoint) and is given by any
    /// sufficient set of its boxes; empty boxes are unknowns. The boxes that define it are the
    /// first of these pairs that is filled in (see ArcTypes): mid and end point, centre and end
    /// point, centre and angle, end point and angle, end point and radius. Every other filled box
    /// must agree with the arc they give, or AllValuesAcceptable fails.
    /// <para/>
    /// The angle is the sweep in degrees, positive counter-clockwise and negative clockwise. The
    /// radius' sign gives the direction the same way when it defines the arc together with the end
    /// point (the arc is then the one of at most 180 degrees); otherwise only its size counts. An
    /// end point and centre without an angle give the arc of at most 180 degrees. The mid point is
    /// any point on the arc between start and end. The points are absolute, or after Abs Inc
    /// relative to StartPoint.
    /// <para/>
    /// A modified arc shows all its values and keeps its kerf, lead type and lead side. AddData.AddArcData
    /// builds the event from the solved arc (Center, EndPoint, MidPoint, Radius, Sweep, ArcDir).
    /// </summary>
    public class ArcMenuViewModel : CutMenuViewModel
    {
        private string _arcMidXScreen = "";
        private string _arcMidYScreen = "";
        private string _arcEndXScreen = "";
        private string _arcEndYScreen = "";
        private string _arcCentXScreen = "";
        private string _arcCentYScreen = "";
        private string _arcAngleScreen = "";
        private string _arcRadScreen = "";
        private string _arcConnRadScreen = "";

        /// <summary>
        /// Opens the menu for the arc at currEvent of data when modify is set, otherwise for a new
        /// arc at the placeholder, which takes the kerf side of the line or arc before it.
        /// </summary>
        public ArcMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context, data, currEvent, modify)
        {
            if (modify)
            {
                Data arc = data[currEvent];
                double sign = arc.ArcDir == "CW" ? -1 : 1;
                ArcMidXScreen = screenValues.Show("ArcMidXScreen", arc.ArcMidX);
                ArcMidYScreen = screenValues.Show("ArcMidYScreen", arc.ArcMidY);
                ArcEndXScreen = screenValues.Show("ArcEndXScreen", arc.EndX);
                ArcEndYScreen = screenValues.Show("ArcEndYScreen", arc.EndY);
                ArcCentXScreen = screenValues.Show("ArcCentXScreen", arc.ArcCentX);
                ArcCentYScreen = screenValues.Show("ArcCentYScreen", arc.ArcCentY);
                ArcAngleScreen = screenValues.Show("ArcAngleScreen", sign * arc.ArcAngle);
                ArcRadScreen = screenValues.Show("ArcRadScreen", sign * arc.ArcRad);
                ArcConnRadScreen = screenValues.Show("ArcConnRadScreen", arc.ConnRad);
            }
            else
            {
                KerfOff = HelperFunctions.GetLastKerfOffset(data, EventStart.EventIndex(data, currEvent, modify));
                ArcConnRadScreen = screenValues.Show("ArcConnRadScreen", 0);
            }
        }

        /// <summary>
        /// Which boxes define the arc, in the order they are tried.
        /// </summary>
        public enum ArcTypes
        {
            /// <summary>
            /// No sufficient pair is filled in, or a filled box is no number or has only one of
            /// its point's coordinates.
            /// </summary>
            Invalid,

            /// <summary>
            /// The arc through the start, the mid point and the end point.
            /// </summary>
            MidEnd,

            /// <summary>
            /// Centre and end point, turning through the angle's direction or the short way.
            /// </summary>
            CentEnd,

            /// <summary>
            /// Centre and signed angle; the end point follows.
            /// </summary>
            CentAngle,

            /// <summary>
            /// End point and signed angle; the centre follows.
            /// </summary>
            EndAngle,

            /// <summary>
            /// End point and signed radius, the arc of at most 180 degrees.
            /// </summary>
            EndRad
        }

        /// <summary>
        /// The boxes that define the arc: the first pair in the order of ArcTypes that is filled in
        /// and gives an arc from the start point (a full circle, whose end is its start, is given
        /// by its centre), or Invalid.
        /// </summary>
        public ArcTypes ArcType
        {
            get
            {
                ArcInput input = ReadInput();

                if (input.Bad)
                {
                    return ArcTypes.Invalid;
                }

                ArcTypes[] candidates = new ArcTypes[] { ArcTypes.MidEnd, ArcTypes.CentEnd, ArcTypes.CentAngle, ArcTypes.EndAngle, ArcTypes.EndRad };
                foreach (ArcTypes candidate in candidates)
                {
                    if (IsFilled(candidate, input) && Solve(candidate, input))
                    {
                        return candidate;
                    }
                }

                return ArcTypes.Invalid;
            }
        }

        /// <summary>
        /// True once AllValuesAcceptable or RecalculateParams has solved the arc; the values below
        /// are then those of the solution.
        /// </summary>
        public bool IsSolved { get; private set; }

        /// <summary>
        /// The solved arc's centre.
        /// </summary>
        public Point Center { get; private set; }

        /// <summary>
        /// The solved arc's end point.
        /// </summary>
        public Point EndPoint { get; private set; }

        /// <summary>
        /// The point halfway along the solved arc.
        /// </summary>
        public Point MidPoint { get; private set; }

        /// <summary>
        /// The solved arc's radius.
        /// </summary>
        public double Radius { get; private set; }

        /// <summary>
        /// The solved arc's sweep in degrees, above 0 and up to 360.
        /// </summary>
        public double Sweep { get; private set; }

        /// <summary>
        /// The solved arc's direction, "CW" or "CCW".
        /// </summary>
        public string ArcDir { get; private set; } = "CCW";

        /// <summary>
        /// The connecting radius, 0 when empty.
        /// </summary>
        public double ConnRad
        {
            get { return screenValues.Read("ArcConnRadScreen", ArcConnRadScreen, 0); }
        }

        /// <summary>
        /// Solves the arc from the boxes arcType names and checks every other filled box against
        /// it, and the connecting radius, lead lengths and feedrate for sign. False when the boxes
        /// do not give an arc or any of them disagrees; true leaves the solution in Center, EndPoint,
        /// MidPoint, Radius, Sweep and ArcDir.
        /// </summary>
        public bool AllValuesAcceptable(ArcTypes arcType)
        {
            IsSolved = false;
            ArcInput input = ReadInput();

            if (input.Bad || arcType == ArcTypes.Invalid || !Solve(arcType, input))
            {
                return false;
            }

            if (!OtherSettingsAcceptable())
            {
                return false;
            }

            double lengthTolerance = LengthTolerance(Radius);
            double angleTolerance = Math.Max(Geometry.Degrees(lengthTolerance / Radius), 10 * Math.Pow(10, -DecimalAccuracy));

            if (input.Mid.HasValue && arcType != ArcTypes.MidEnd)
            {
                Point mid = input.Mid.Value;
                if (Math.Abs(Geometry.LineLength(Center, mid) - Radius) > lengthTolerance ||
                    ArcCalc.Sweep(Center, StartPoint, mid, ArcDir) > Sweep + angleTolerance)
                {
                    return false;
                }
            }

            if (input.End.HasValue && Geometry.LineLength(input.End.Value, EndPoint) > lengthTolerance)
            {
                return false;
            }

            if (input.Center.HasValue && Geometry.LineLength(input.Center.Value, Center) > lengthTolerance)
            {
                return false;
            }

            if (input.Angle.HasValue)
            {
                double angle = input.Angle.Value;
                if ((angle < 0) != (ArcDir == "CW") || Math.Abs(Math.Abs(angle) - Sweep) > angleTolerance)
                {
                    return false;
                }
            }

            if (input.Radius.HasValue && Math.Abs(Math.Abs(input.Radius.Value) - Radius) > lengthTolerance)
            {
                return false;
            }

            IsSolved = true;
            return true;
        }

        /// <summary>
        /// Solves the arc again from a start point that has moved (after events before it were cut
        /// away), keeping its end point and signed angle (or, when that gives no arc, its centre
        /// and angle, or the boxes' own definition), and shows the new arc in every box.
        /// </summary>
        public void RecalculateParams()
        {
            IsSolved = false;
            ArcInput input = ReadInput();

            if (input.Bad)
            {
                return;
            }

            bool solved = Solve(ArcTypes.EndAngle, input) || Solve(ArcTypes.CentAngle, input) || Solve(ArcType, input);

            if (!solved)
            {
                return;
            }

            ShowSolution();
            IsSolved = true;
        }

        /// <summary>
        /// Switches the point boxes between absolute and incremental, converting what they hold.
        /// </summary>
        public void AbsInc()
        {
            Point? mid = ReadPoint("ArcMidXScreen", ArcMidXScreen, "ArcMidYScreen", ArcMidYScreen, out bool midBad);
            Point? end = ReadPoint("ArcEndXScreen", ArcEndXScreen, "ArcEndYScreen", ArcEndYScreen, out bool endBad);
            Point? center = ReadPoint("ArcCentXScreen", ArcCentXScreen, "ArcCentYScreen", ArcCentYScreen, out bool centerBad);

            Incremental = !Incremental;

            // Boxes that are empty or hold no point are left as they are.
            if (mid.HasValue && !midBad)
            {
                ShowPoint("ArcMidXScreen", "ArcMidYScreen", mid.Value);
            }

            if (end.HasValue && !endBad)
            {
                ShowPoint("ArcEndXScreen", "ArcEndYScreen", end.Value);
            }

            if (center.HasValue && !centerBad)
            {
                ShowPoint("ArcCentXScreen", "ArcCentYScreen", center.Value);
            }
        }

        /// <summary>
        /// The mid point's X, absolute or incremental.
        /// </summary>
        public string ArcMidXScreen
        {
            get { return _arcMidXScreen; }
            set
            {
                _arcMidXScreen = value;
                OnPropertyChanged("ArcMidXScreen");
            }
        }

        /// <summary>
        /// The mid point's Y, absolute or incremental.
        /// </summary>
        public string ArcMidYScreen
        {
            get { return _arcMidYScreen; }
            set
            {
                _arcMidYScreen = value;
                OnPropertyChanged("ArcMidYScreen");
            }
        }

        /// <summary>
        /// The end point's X, absolute or incremental.
        /// </summary>
        public string ArcEndXScreen
        {
            get { return _arcEndXScreen; }
            set
            {
                _arcEndXScreen = value;
                OnPropertyChanged("ArcEndXScreen");
            }
        }

        /// <summary>
        /// The end point's Y, absolute or incremental.
        /// </summary>
        public string ArcEndYScreen
        {
            get { return _arcEndYScreen; }
            set
            {
                _arcEndYScreen = value;
                OnPropertyChanged("ArcEndYScreen");
            }
        }

        /// <summary>
        /// The centre's X, absolute or incremental.
        /// </summary>
        public string ArcCentXScreen
        {
            get { return _arcCentXScreen; }
            set
            {
                _arcCentXScreen = value;
                OnPropertyChanged("ArcCentXScreen");
            }
        }

        /// <summary>
        /// The centre's Y, absolute or incremental.
        /// </summary>
        public string ArcCentYScreen
        {
            get { return _arcCentYScreen; }
            set
            {
                _arcCentYScreen = value;
                OnPropertyChanged("ArcCentYScreen");
            }
        }

        /// <summary>
        /// The sweep in degrees, negative for clockwise.
        /// </summary>
        public string ArcAngleScreen
        {
            get { return _arcAngleScreen; }
            set
            {
                _arcAngleScreen = value;
                OnPropertyChanged("ArcAngleScreen");
            }
        }

        /// <summary>
        /// The radius, negative for clockwise.
        /// </summary>
        public string ArcRadScreen
        {
            get { return _arcRadScreen; }
            set
            {
                _arcRadScreen = value;
                OnPropertyChanged("ArcRadScreen");
            }
        }

        /// <summary>
        /// The radius turning the arc's end into a perpendicular lead-out.
        /// </summary>
        public string ArcConnRadScreen
        {
            get { return _arcConnRadScreen; }
            set
            {
                _arcConnRadScreen = value;
                OnPropertyChanged("ArcConnRadScreen");
            }
        }

        /// <summary>
        /// The largest distance at which two lengths or points still count as the same: ten units
        /// of the last decimal shown, plus a millionth of the radius.
        /// </summary>
        private double LengthTolerance(double radius)
        {
            return (10 * Math.Pow(10, -DecimalAccuracy)) + (1e-6 * Math.Abs(radius));
        }

        /// <summary>
        /// The connecting radius and the lead lengths may not be negative, nor the feedrate 0 or
        /// less, nor any of them be text that is no number.
        /// </summary>
        private bool OtherSettingsAcceptable()
        {
            if (!ValueAcceptable("ArcConnRadScreen", ArcConnRadScreen, false) ||
                !ValueAcceptable("LeadInLengthOrRadiusScreen", LeadInLengthOrRadiusScreen, false) ||
                !ValueAcceptable("LeadOutLengthOrRadiusScreen", LeadOutLengthOrRadiusScreen, false) ||
                !ValueAcceptable("FeedrateOverridePercentScreen", FeedrateOverridePercentScreen, true))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// An empty box, or a number that is not negative (and not 0 when positive is set).
        /// </summary>
        private bool ValueAcceptable(string name, string text, bool positive)
        {
            if (!screenValues.TryRead(name, text, out double value))
            {
                return true;
            }

            return !double.IsNaN(value) && (positive ? value > 0 : value >= 0);
        }

        /// <summary>
        /// Whether the boxes arcType names are filled in.
        /// </summary>
        private static bool IsFilled(ArcTypes arcType, ArcInput input)
        {
            switch (arcType)
            {
                case ArcTypes.MidEnd:
                    return input.Mid.HasValue && input.End.HasValue;
                case ArcTypes.CentEnd:
                    return input.Center.HasValue && input.End.HasValue;
                case ArcTypes.CentAngle:
                    return input.Center.HasValue && input.Angle.HasValue;
                case ArcTypes.EndAngle:
                    return input.End.HasValue && input.Angle.HasValue;
                case ArcTypes.EndRad:
                    return input.End.HasValue && input.Radius.HasValue;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Solves the arc from the boxes arcType names and stores it as the solution.
        /// </summary>
        private bool Solve(ArcTypes arcType, ArcInput input)
        {
            Point start = StartPoint;
            double tolerance = 1e-9;

            if (!IsFilled(arcType, input))
            {
                return false;
            }

            switch (arcType)
            {
                case ArcTypes.MidEnd:
                    {
                        Point mid = input.Mid.Value;
                        Point end = input.End.Value;
                        Vector toMid = mid - start;
                        Vector toEnd = end - start;
                        double cross = Vector.CrossProduct(toMid, toEnd);

                        if (toMid.Length < tolerance || toEnd.Length < tolerance || (end - mid).Length < tolerance ||
                            Math.Abs(cross) < 1e-12 * Math.Max(1, toMid.Length * toEnd.Length))
                        {
                            return false;
                        }

                        // The centre is where the perpendicular bisectors of start-mid and
                        // start-end meet.
                        double midSquare = toMid.LengthSquared;
                        double endSquare = toEnd.LengthSquared;
                        Point center = new Point(
                            start.X + (((toEnd.Y * midSquare) - (toMid.Y * endSquare)) / (2 * cross)),
                            start.Y + (((toMid.X * endSquare) - (toEnd.X * midSquare)) / (2 * cross)));
                        // Turning left on the way from start over mid to end is a CCW arc.
                        string dir = cross > 0 ? "CCW" : "CW";
                        return Store(center, end, Geometry.LineLength(center, start), dir);
                    }

                case ArcTypes.CentEnd:
                    {
                        Point center = input.Center.Value;
                        Point end = input.End.Value;
                        double radius = Geometry.LineLength(center, start);

                        if (radius < tolerance || Math.Abs(Geometry.LineLength(center, end) - radius) > LengthTolerance(radius))
                        {
                            return false;
                        }

                        string dir;
                        if (input.Angle.HasValue && input.Angle.Value != 0)
                        {
                            dir = input.Angle.Value < 0 ? "CW" : "CCW";
                        }
                        else
                        {
                            // Without an angle, the short way round.
                            dir = ArcCalc.Sweep(center, start, end, "CCW") <= 180 + 1e-9 ? "CCW" : "CW";
                        }

                        return Store(center, end, radius, dir);
                    }

                case ArcTypes.CentAngle:
                    {
                        Point center = input.Center.Value;
                        double angle = input.Angle.Value;
                        double radius = Geometry.LineLength(center, start);

                        if (radius < tolerance || angle == 0 || Math.Abs(angle) > 360)
                        {
                            return false;
                        }

                        string dir = angle < 0 ? "CW" : "CCW";
                        Point end = Math.Abs(angle) == 360 ? start : ArcCalc.PointOnArc(center, start, Math.Abs(angle), dir);
                        return Store(center, end, radius, dir);
                    }

                case ArcTypes.EndAngle:
                    {
                        Point end = input.End.Value;
                        double angle = input.Angle.Value;
                        double chord = Geometry.LineLength(start, end);

                        if (chord < tolerance || angle == 0 || Math.Abs(angle) >= 360)
                        {
                            return false;
                        }

                        string dir = angle < 0 ? "CW" : "CCW";
                        double radius = chord / (2 * Math.Sin(Geometry.Radians(Math.Abs(angle)) / 2));
                        (int status, double centerX, double centerY, Point _) = ArcCalc.EPandRValues(radius, start, end, dir, Math.Abs(angle) <= 180 ? "YES" : "NO");
                        return status == 0 && Store(new Point(centerX, centerY), end, radius, dir);
                    }

                case ArcTypes.EndRad:
                    {
                        Point end = input.End.Value;
                        double radius = input.Radius.Value;

                        if (radius == 0)
                        {
                            return false;
                        }

                        string dir = radius < 0 ? "CW" : "CCW";
                        (int status, double centerX, double centerY, Point _) = ArcCalc.EPandRValues(Math.Abs(radius), start, end, dir, "YES");
                        return status == 0 && Store(new Point(centerX, centerY), end, Math.Abs(radius), dir);
                    }

                default:
                    return false;
            }
        }

        /// <summary>
        /// Keeps a solved arc: centre, end, radius and direction, with its sweep and mid point.
        /// </summary>
        private bool Store(Point center, Point end, double radius, string dir)
        {
            if (radius <= 0 || double.IsNaN(radius) || double.IsInfinity(radius))
            {
                return false;
            }

            Center = center;
            EndPoint = end;
            Radius = radius;
            ArcDir = dir;
            Sweep = ArcCalc.Sweep(center, StartPoint, end, dir);
            MidPoint = ArcCalc.PointOnArc(center, StartPoint, Sweep / 2.0, dir);
            return true;
        }

        /// <summary>
        /// Shows the solved arc in every box.
        /// </summary>
        private void ShowSolution()
        {
            double sign = ArcDir == "CW" ? -1 : 1;
            ShowPoint("ArcMidXScreen", "ArcMidYScreen", MidPoint);
            ShowPoint("ArcEndXScreen", "ArcEndYScreen", EndPoint);
            ShowPoint("ArcCentXScreen", "ArcCentYScreen", Center);
            ArcAngleScreen = screenValues.Show("ArcAngleScreen", sign * Sweep);
            ArcRadScreen = screenValues.Show("ArcRadScreen", sign * Radius);
        }

        /// <summary>
        /// Shows the absolute point in the boxes nameX and nameY, made relative when incremental.
        /// </summary>
        private void ShowPoint(string nameX, string nameY, Point point)
        {
            (string x, string y) = ShowPosition(nameX, nameY, point);

            switch (nameX)
            {
                case "ArcMidXScreen":
                    ArcMidXScreen = x;
                    ArcMidYScreen = y;
                    break;
                case "ArcEndXScreen":
                    ArcEndXScreen = x;
                    ArcEndYScreen = y;
                    break;
                case "ArcCentXScreen":
                    ArcCentXScreen = x;
                    ArcCentYScreen = y;
                    break;
            }
        }

        /// <summary>
        /// Reads every box that can define the arc.
        /// </summary>
        private ArcInput ReadInput()
        {
            ArcInput input = new ArcInput();
            input.Mid = ReadPoint("ArcMidXScreen", ArcMidXScreen, "ArcMidYScreen", ArcMidYScreen, out bool midBad);
            input.End = ReadPoint("ArcEndXScreen", ArcEndXScreen, "ArcEndYScreen", ArcEndYScreen, out bool endBad);
            input.Center = ReadPoint("ArcCentXScreen", ArcCentXScreen, "ArcCentYScreen", ArcCentYScreen, out bool centerBad);
            input.Angle = ReadNumber("ArcAngleScreen", ArcAngleScreen, out bool angleBad);
            input.Radius = ReadNumber("ArcRadScreen", ArcRadScreen, out bool radiusBad);
            input.Bad = midBad || endBad || centerBad || angleBad || radiusBad;
            return input;
        }

        /// <summary>
        /// The absolute point in the boxes nameX and nameY, or null when both are empty. bad is set
        /// when one of them is empty and the other not, or either holds no number.
        /// </summary>
        private Point? ReadPoint(string nameX, string textX, string nameY, string textY, out bool bad)
        {
            double? x = ReadNumber(nameX, textX, out bool badX);
            double? y = ReadNumber(nameY, textY, out bool badY);
            bad = badX || badY || (x.HasValue != y.HasValue);

            if (!x.HasValue || !y.HasValue)
            {
                return null;
            }

            Vector offset = PointOffset;
            return new Point(x.Value + offset.X, y.Value + offset.Y);
        }

        /// <summary>
        /// The number in the box name, or null when it is empty; bad is set when it holds no
        /// number.
        /// </summary>
        private double? ReadNumber(string name, string text, out bool bad)
        {
            bad = false;

            if (!screenValues.TryRead(name, text, out double value))
            {
                return null;
            }

            if (double.IsNaN(value))
            {
                bad = true;
                return null;
            }

            return value;
        }

        /// <summary>
        /// The arc boxes as read: a null value is an empty box.
        /// </summary>
        private struct ArcInput
        {
            public Point? Mid;
            public Point? End;
            public Point? Center;
            public double? Angle;
            public double? Radius;
            public bool Bad;
        }
    }
}
