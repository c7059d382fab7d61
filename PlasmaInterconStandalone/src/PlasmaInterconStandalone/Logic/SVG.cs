using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// The SVG import. SelectSVGFile asks for a .svg file and reads it, IsDocValid tells whether it
    /// is an SVG document with something to cut, and ParseFile turns its paths, lines, polylines,
    /// polygons, rectangles, circles and ellipses into Line, Arc and Bezier events in the machine's
    /// units, joined into contours the same way as the DXF import. An SVG user unit is 1/96 inch
    /// unless the root's width and height with its viewBox give it another size; SVG's Y axis
    /// points down, so Y is flipped to grow upward from the bottom of the page.
    /// </summary>
    public class SVG
    {
        /// <summary>
        /// A segment in the root's user space, kind 'L' (line: start, end), 'A' (circular arc:
        /// start, the point halfway along it, end), 'C' (cubic Bezier: start, two controls, end)
        /// or 'Q' (quadratic Bezier: start, control, end).
        /// </summary>
        private List<(char Kind, Point[] Points)> segments;

        private string svgFileName = "";
        private XDocument svgDoc;

        /// <summary>
        /// A new import with no file chosen yet.
        /// </summary>
        public SVG()
        {
        }

        /// <summary>
        /// Asks for a .svg file and reads it as XML. Cancelling leaves no document; a file that
        /// cannot be read is reported in a message box and leaves no document either.
        /// </summary>
        public void SelectSVGFile()
        {
            Microsoft.Win32.OpenFileDialog dialog = new()
            {
                DefaultExt = ".svg",
                Filter = "svg files (.svg)|*.svg"
            };
            bool? result = dialog.ShowDialog();
            if (result != true)
            {
                return;
            }

            svgFileName = dialog.FileName;
            try
            {
                svgDoc = LoadDocument(svgFileName);
            }
            catch (Exception e)
            {
                svgDoc = null;
                MessageBox.RYOMessageBox winDialog = new(e.Message, MessageBox.RYOMessageBox.MessageBoxType.Generic);
                winDialog.ShowDialog();
            }
        }

        /// <summary>
        /// True when a document was read, its root is an svg element, and it holds at least one
        /// shape to cut. The shapes found are kept for ParseFile.
        /// </summary>
        public bool IsDocValid()
        {
            if (svgDoc?.Root == null || svgDoc.Root.Name.LocalName != "svg")
            {
                return false;
            }

            segments ??= CollectSegments(svgDoc.Root);
            return segments.Count > 0;
        }

        /// <summary>
        /// The document's shapes as events in machineUnits ("Inches", or millimetres for "MM",
        /// "Millimeters" or "Metric"): every separate run of segments becomes an Unmodifiable group
        /// after a rapid, ordered inside cuts first, as the DXF import does. An invalid or empty
        /// document gives an empty list.
        /// </summary>
        public List<Data> ParseFile(string machineUnits)
        {
            if (!IsDocValid())
            {
                return new List<Data>();
            }

            XElement root = svgDoc.Root;
            double[] viewBox = ParseViewBox((string)root.Attribute("viewBox"));
            double widthInches = ParseLength((string)root.Attribute("width"), double.NaN) / 96.0;
            double heightInches = ParseLength((string)root.Attribute("height"), double.NaN) / 96.0;

            // The size of one user unit in inches: 1/96 unless the viewBox is stretched over a
            // width or height; when both are given the smaller scale fits ("meet").
            double unitInches = 1.0 / 96.0;
            if (viewBox != null)
            {
                if (!double.IsNaN(widthInches) && !double.IsNaN(heightInches))
                {
                    unitInches = Math.Min(widthInches / viewBox[2], heightInches / viewBox[3]);
                }
                else if (!double.IsNaN(widthInches))
                {
                    unitInches = widthInches / viewBox[2];
                }
                else if (!double.IsNaN(heightInches))
                {
                    unitInches = heightInches / viewBox[3];
                }
            }

            string units = (machineUnits ?? "").Trim().ToLowerInvariant();
            bool metric = units.StartsWith("mm") || units.StartsWith("milli") || units.StartsWith("metric");
            double factor = unitInches * (metric ? 25.4 : 1.0);

            // The page's left and bottom edges in user units become X 0 and Y 0.
            double left = viewBox != null ? viewBox[0] : 0;
            double bottom;
            if (viewBox != null)
            {
                bottom = viewBox[1] + viewBox[3];
            }
            else if (!double.IsNaN(heightInches))
            {
                bottom = heightInches / unitInches;
            }
            else
            {
                bottom = segments.SelectMany(segment => segment.Points).Max(point => point.Y);
            }

            Point ToMachine(Point point)
            {
                return new Point((point.X - left) * factor, (bottom - point.Y) * factor);
            }

            List<Data> events = new List<Data>();
            foreach ((char kind, Point[] points) in segments)
            {
                Point[] p = points.Select(ToMachine).ToArray();
                if (PointsClose(p[0], p[p.Length - 1]) && p.All(point => PointsClose(point, p[0])))
                {
                    continue;
                }

                switch (kind)
                {
                    case 'L':
                        events.Add(HelperFunctions.LineBetweenTwoPoints(p[0], p[1]));
                        break;
                    case 'A':
                        events.Add(BuildArc(p[0], p[1], p[2]));
                        break;
                    default:
                        Data bezier = HelperFunctions.CreateBezierEvent(p.ToList());
                        bezier.PostComment = "--- Bezier ---";
                        bezier.KerfOff = "Center";
                        bezier.LeadInDir = Constants.Direction.CW;
                        events.Add(bezier);
                        break;
                }
            }

            if (events.Count == 0)
            {
                return events;
            }

            AddRapids(events);
            List<Data> svgEvents = DXF.CombineContours(events);
            svgEvents = DXF.OrderByInsideOutsideCuts(svgEvents, "SVG");
            svgEvents = DXF.SplitEvents(svgEvents);
            svgEvents = DXF.RemoveEmptyItems(svgEvents);
            foreach (Data group in svgEvents.Where(item => item.Type == Data.Shape.Unmodifiable))
            {
                group.PostComment = "--- SVG Import ---";
            }

            return svgEvents;
        }

        /// <summary>
        /// The arc event from start through mid to end, where mid is a point on the arc
        /// between them (the DXF import passes the point halfway along, as ArcCalc.CPandEPValues
        /// gives it), not the circle's centre. The three points fix the circle and the direction:
        /// start, mid and end turning counter-clockwise (Y up) give "CCW". Three points in a
        /// line give a line event from start to end; a start equal to end gives the full circle
        /// through mid, counter-clockwise.
        /// </summary>
        public static Data BuildArc(Point start, Point mid, Point end)
        {
            double cross = ((mid.X - start.X) * (end.Y - start.Y)) - ((mid.Y - start.Y) * (end.X - start.X));
            double scale = Math.Max(Distance(start, mid), Math.Max(Distance(mid, end), Distance(start, end)));
            Point arcCenter;
            string arcDir;
            double sweep;

            if (scale < 1e-12)
            {
                return HelperFunctions.LineBetweenTwoPoints(start, end);
            }

            if (Distance(start, end) <= 1e-9 * scale)
            {
                arcCenter = new Point((start.X + mid.X) / 2.0, (start.Y + mid.Y) / 2.0);
                arcDir = "CCW";
                sweep = 360;
            }
            else if (Math.Abs(cross) <= 1e-9 * scale * scale)
            {
                return HelperFunctions.LineBetweenTwoPoints(start, end);
            }
            else
            {
                // The circumcentre of the three points.
                double d = 2 * ((start.X * (mid.Y - end.Y)) + (mid.X * (end.Y - start.Y)) + (end.X * (start.Y - mid.Y)));
                double s2 = (start.X * start.X) + (start.Y * start.Y);
                double m2 = (mid.X * mid.X) + (mid.Y * mid.Y);
                double e2 = (end.X * end.X) + (end.Y * end.Y);
                arcCenter = new Point(
                    ((s2 * (mid.Y - end.Y)) + (m2 * (end.Y - start.Y)) + (e2 * (start.Y - mid.Y))) / d,
                    ((s2 * (end.X - mid.X)) + (m2 * (start.X - end.X)) + (e2 * (mid.X - start.X))) / d);
                // cross is (mid - start) x (end - start): positive when the three points turn
                // counter-clockwise.
                arcDir = cross > 0 ? "CCW" : "CW";
                double a0 = Math.Atan2(start.Y - arcCenter.Y, start.X - arcCenter.X);
                double a1 = Math.Atan2(end.Y - arcCenter.Y, end.X - arcCenter.X);
                double turn = arcDir == "CCW" ? a1 - a0 : a0 - a1;
                while (turn <= 0)
                {
                    turn += 2 * Math.PI;
                }

                while (turn > 2 * Math.PI)
                {
                    turn -= 2 * Math.PI;
                }

                sweep = turn * 180.0 / Math.PI;
            }

            double radius = Distance(arcCenter, start);
            double startAngle = Math.Atan2(start.Y - arcCenter.Y, start.X - arcCenter.X);
            double midAngle = startAngle + ((arcDir == "CCW" ? 1 : -1) * sweep * Math.PI / 360.0);

            Data arc = new()
            {
                Type = Data.Shape.Arc,
                PostComment = "--- Arc " + arcDir + " ---",
                KerfOff = "Center",
                LeadInDir = Constants.Direction.CW,
                ArcCentX = arcCenter.X,
                ArcCentY = arcCenter.Y,
                ArcRad = radius,
                ArcAngle = sweep,
                ArcAngleLess = sweep <= 180 ? "YES" : "NO",
                ArcDir = arcDir,
                ArcMidX = arcCenter.X + (radius * Math.Cos(midAngle)),
                ArcMidY = arcCenter.Y + (radius * Math.Sin(midAngle)),
            };
            arc.StartX = arc.ShadowStartX = start.X;
            arc.StartY = arc.ShadowStartY = start.Y;
            arc.EndX = arc.ShadowEndX = end.X;
            arc.EndY = arc.ShadowEndY = end.Y;
            arc.EventBezierPoints = ArcCalc.CalculateBezierPoints(arcCenter, start, end, radius, sweep, arcDir == "CW");
            return arc;
        }

        /// <summary>
        /// Reads the file as XML without fetching or expanding a DTD.
        /// </summary>
        private static XDocument LoadDocument(string fileName)
        {
            XmlReaderSettings settings = new()
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null
            };
            using XmlReader reader = XmlReader.Create(fileName, settings);
            return XDocument.Load(reader);
        }

        /// <summary>
        /// Puts a rapid before every event that does not start where the one before it ends, and
        /// before the first, from the origin.
        /// </summary>
        private static void AddRapids(List<Data> events)
        {
            Point last = new Point(0, 0);
            for (int i = 0; i < events.Count; i++)
            {
                Point start = new Point(events[i].ShadowStartX, events[i].ShadowStartY);
                if (i == 0 || !PointsClose(last, start))
                {
                    events.Insert(i, HelperFunctions.RapidBetweenTwoPoints(last, start));
                    i++;
                }

                last = new Point(events[i].ShadowEndX, events[i].ShadowEndY);
            }
        }

        private static bool PointsClose(Point a, Point b)
        {
            return Math.Abs(a.X - b.X) <= 1e-7 && Math.Abs(a.Y - b.Y) <= 1e-7;
        }

        private static double Distance(Point a, Point b)
        {
            return Math.Sqrt(((a.X - b.X) * (a.X - b.X)) + ((a.Y - b.Y) * (a.Y - b.Y)));
        }

        /// <summary>
        /// Every drawn shape under root as segments in root's user space, in document order.
        /// </summary>
        private static List<(char Kind, Point[] Points)> CollectSegments(XElement root)
        {
            List<(char Kind, Point[] Points)> found = new List<(char Kind, Point[] Points)>();
            foreach (XElement child in root.Elements())
            {
                Collect(child, Matrix.Identity, found);
            }

            return found;
        }

        /// <summary>
        /// Adds the segments of element and, for groups, of its children, transformed by its own
        /// transform and then by parent. Hidden elements (display none) and elements that are not
        /// shapes or groups (defs, text, ...) add nothing.
        /// </summary>
        private static void Collect(XElement element, Matrix parent, List<(char Kind, Point[] Points)> found)
        {
            string style = ((string)element.Attribute("style") ?? "").Replace(" ", "");
            if ((string)element.Attribute("display") == "none" || style.Contains("display:none"))
            {
                return;
            }

            Matrix m = ParseTransform((string)element.Attribute("transform")) * parent;
            double Attr(string name)
            {
                return ParseLength((string)element.Attribute(name), 0);
            }

            switch (element.Name.LocalName)
            {
                case "svg":
                    // A nested viewport: placed at x, y and, with a viewBox and a size, scaled.
                    double[] viewBox = ParseViewBox((string)element.Attribute("viewBox"));
                    double width = ParseLength((string)element.Attribute("width"), double.NaN);
                    double height = ParseLength((string)element.Attribute("height"), double.NaN);
                    Matrix viewport = Matrix.Identity;
                    if (viewBox != null && !double.IsNaN(width) && !double.IsNaN(height))
                    {
                        double s = Math.Min(width / viewBox[2], height / viewBox[3]);
                        viewport.Translate(-viewBox[0], -viewBox[1]);
                        viewport.Scale(s, s);
                    }

                    viewport.Translate(Attr("x"), Attr("y"));
                    m = viewport * m;
                    foreach (XElement child in element.Elements())
                    {
                        Collect(child, m, found);
                    }

                    break;
                case "g":
                case "a":
                    foreach (XElement child in element.Elements())
                    {
                        Collect(child, m, found);
                    }

                    break;
                case "path":
                    ParsePath((string)element.Attribute("d") ?? "", m, found);
                    break;
                case "line":
                    AddLine(found, m, new Point(Attr("x1"), Attr("y1")), new Point(Attr("x2"), Attr("y2")));
                    break;
                case "polyline":
                case "polygon":
                    List<double> numbers = ParseNumbers((string)element.Attribute("points") ?? "");
                    List<Point> points = new List<Point>();
                    for (int i = 0; i + 1 < numbers.Count; i += 2)
                    {
                        points.Add(new Point(numbers[i], numbers[i + 1]));
                    }

                    if (element.Name.LocalName == "polygon" && points.Count > 2)
                    {
                        points.Add(points[0]);
                    }

                    for (int i = 1; i < points.Count; i++)
                    {
                        AddLine(found, m, points[i - 1], points[i]);
                    }

                    break;
                case "rect":
                    AddRect(found, m, Attr("x"), Attr("y"), Attr("width"), Attr("height"), (string)element.Attribute("rx"), (string)element.Attribute("ry"));
                    break;
                case "circle":
                    AddEllipse(found, m, Attr("cx"), Attr("cy"), Attr("r"), Attr("r"));
                    break;
                case "ellipse":
                    AddEllipse(found, m, Attr("cx"), Attr("cy"), Attr("rx"), Attr("ry"));
                    break;
            }
        }

        /// <summary>
        /// A rectangle from its top left corner clockwise on the page; rounded corners (rx, ry,
        /// either standing for both, each at most half the side) are quarter arcs.
        /// </summary>
        private static void AddRect(List<(char Kind, Point[] Points)> found, Matrix m, double x, double y, double width, double height, string rxText, string ryText)
        {
            if (width <= 0 || height <= 0)
            {
                return;
            }

            double rx = ParseLength(rxText, double.NaN);
            double ry = ParseLength(ryText, double.NaN);
            if (double.IsNaN(rx) || rx < 0)
            {
                rx = double.IsNaN(ry) || ry < 0 ? 0 : ry;
            }

            if (double.IsNaN(ry) || ry < 0)
            {
                ry = rx;
            }

            rx = Math.Min(rx, width / 2);
            ry = Math.Min(ry, height / 2);

            Point[] corners =
            {
                new Point(x + rx, y), new Point(x + width - rx, y),
                new Point(x + width, y + ry), new Point(x + width, y + height - ry),
                new Point(x + width - rx, y + height), new Point(x + rx, y + height),
                new Point(x, y + height - ry), new Point(x, y + ry),
            };
            for (int i = 0; i < 8; i += 2)
            {
                AddLine(found, m, corners[i], corners[i + 1]);
                if (rx > 0 && ry > 0)
                {
                    AddArc(found, m, corners[i + 1], rx, ry, 0, false, true, corners[(i + 2) % 8]);
                }
            }
        }

        /// <summary>
        /// A circle or ellipse from its rightmost point, clockwise on the page, as two halves.
        /// </summary>
        private static void AddEllipse(List<(char Kind, Point[] Points)> found, Matrix m, double cx, double cy, double rx, double ry)
        {
            if (rx <= 0 || ry <= 0)
            {
                return;
            }

            Point center = new Point(cx, cy);
            AddEllipseArc(found, m, center, rx, ry, 0, 0, Math.PI, new Point(cx + rx, cy), new Point(cx - rx, cy));
            AddEllipseArc(found, m, center, rx, ry, 0, Math.PI, Math.PI, new Point(cx - rx, cy), new Point(cx + rx, cy));
        }

        private static void AddLine(List<(char Kind, Point[] Points)> found, Matrix m, Point start, Point end)
        {
            if (start != end)
            {
                found.Add(('L', new[] { m.Transform(start), m.Transform(end) }));
            }
        }

        /// <summary>
        /// SVG's elliptical arc from start to end (radii rx and ry, x axis turned by rotation
        /// degrees, the large-arc and sweep flags), worked out as its centre and angles (SVG 1.1
        /// appendix F.6.5). Radii too small to reach end are scaled up; a zero radius gives a line.
        /// </summary>
        private static void AddArc(List<(char Kind, Point[] Points)> found, Matrix m, Point start, double rx, double ry, double rotation, bool largeArc, bool sweep, Point end)
        {
            if (start == end)
            {
                return;
            }

            rx = Math.Abs(rx);
            ry = Math.Abs(ry);
            if (rx < 1e-12 || ry < 1e-12)
            {
                AddLine(found, m, start, end);
                return;
            }

            double phi = rotation * Math.PI / 180.0;
            double cos = Math.Cos(phi);
            double sin = Math.Sin(phi);
            double dx = (start.X - end.X) / 2;
            double dy = (start.Y - end.Y) / 2;
            double x1 = (cos * dx) + (sin * dy);
            double y1 = (-sin * dx) + (cos * dy);

            double lambda = ((x1 * x1) / (rx * rx)) + ((y1 * y1) / (ry * ry));
            if (lambda > 1)
            {
                rx *= Math.Sqrt(lambda);
                ry *= Math.Sqrt(lambda);
            }

            double numerator = (rx * rx * ry * ry) - (rx * rx * y1 * y1) - (ry * ry * x1 * x1);
            double denominator = (rx * rx * y1 * y1) + (ry * ry * x1 * x1);
            double coefficient = Math.Sqrt(Math.Max(0, numerator / denominator)) * (largeArc == sweep ? -1 : 1);
            double cx1 = coefficient * rx * y1 / ry;
            double cy1 = -coefficient * ry * x1 / rx;
            Point center = new Point((cos * cx1) - (sin * cy1) + ((start.X + end.X) / 2), (sin * cx1) + (cos * cy1) + ((start.Y + end.Y) / 2));

            double ux = (x1 - cx1) / rx;
            double uy = (y1 - cy1) / ry;
            double vx = (-x1 - cx1) / rx;
            double vy = (-y1 - cy1) / ry;
            double theta = Math.Atan2(uy, ux);
            double delta = Math.Atan2((ux * vy) - (uy * vx), (ux * vx) + (uy * vy));
            if (!sweep && delta > 0)
            {
                delta -= 2 * Math.PI;
            }
            else if (sweep && delta < 0)
            {
                delta += 2 * Math.PI;
            }

            AddEllipseArc(found, m, center, rx, ry, phi, theta, delta, start, end);
        }

        /// <summary>
        /// The part of the ellipse round center (radii rx, ry, turned by phi radians) from angle
        /// theta through delta radians, starting exactly at start and ending at end. A circle drawn
        /// through a transform that keeps circles round is one arc segment; otherwise the curve is
        /// cubic Beziers of at most a quarter turn each.
        /// </summary>
        private static void AddEllipseArc(List<(char Kind, Point[] Points)> found, Matrix m, Point center, double rx, double ry, double phi, double theta, double delta, Point start, Point end)
        {
            double cos = Math.Cos(phi);
            double sin = Math.Sin(phi);
            Point At(double angle)
            {
                return new Point(center.X + (cos * rx * Math.Cos(angle)) - (sin * ry * Math.Sin(angle)), center.Y + (sin * rx * Math.Cos(angle)) + (cos * ry * Math.Sin(angle)));
            }

            Vector Tangent(double angle)
            {
                return new Vector((-cos * rx * Math.Sin(angle)) - (sin * ry * Math.Cos(angle)), (-sin * rx * Math.Sin(angle)) + (cos * ry * Math.Cos(angle)));
            }

            if (Math.Abs(rx - ry) <= 1e-9 * Math.Max(rx, ry) && KeepsCircles(m))
            {
                found.Add(('A', new[] { m.Transform(start), m.Transform(At(theta + (delta / 2))), m.Transform(end) }));
                return;
            }

            int pieces = Math.Max(1, (int)Math.Ceiling((Math.Abs(delta) / (Math.PI / 2)) - 1e-9));
            double step = delta / pieces;
            double handle = 4.0 / 3.0 * Math.Tan(step / 4);
            Point from = start;
            for (int i = 0; i < pieces; i++)
            {
                double a0 = theta + (i * step);
                double a1 = a0 + step;
                Point to = i == pieces - 1 ? end : At(a1);
                Point c1 = from + (handle * Tangent(a0));
                Point c2 = to - (handle * Tangent(a1));
                found.Add(('C', new[] { m.Transform(from), m.Transform(c1), m.Transform(c2), m.Transform(to) }));
                from = to;
            }
        }

        /// <summary>
        /// True when m only turns, mirrors, moves and scales evenly, so a circle stays a circle.
        /// </summary>
        private static bool KeepsCircles(Matrix m)
        {
            double size = Math.Max(Math.Max(Math.Abs(m.M11), Math.Abs(m.M12)), Math.Max(Math.Abs(m.M21), Math.Abs(m.M22)));
            double tolerance = 1e-9 * size;
            if (size == 0)
            {
                return false;
            }

            bool turned = Math.Abs(m.M11 - m.M22) <= tolerance && Math.Abs(m.M12 + m.M21) <= tolerance;
            bool mirrored = Math.Abs(m.M11 + m.M22) <= tolerance && Math.Abs(m.M12 - m.M21) <= tolerance;
            return turned || mirrored;
        }

        /// <summary>
        /// The segments of path data d: M, L, H, V, C, S, Q, T, A and Z, absolute (upper case) and
        /// relative (lower case), repeated parameters and implicit line-tos after a move-to. Data
        /// after the first error is ignored, as SVG renderers do.
        /// </summary>
        private static void ParsePath(string d, Matrix m, List<(char Kind, Point[] Points)> found)
        {
            int pos = 0;
            Point current = new Point();
            Point subpathStart = new Point();
            Point lastControl = new Point();
            char lastCurve = ' ';
            char command = ' ';

            while (true)
            {
                SkipSeparators(d, ref pos);
                if (pos >= d.Length)
                {
                    return;
                }

                if (char.IsLetter(d[pos]))
                {
                    command = d[pos];
                    pos++;
                }
                else if (command == ' ' || char.ToUpperInvariant(command) == 'Z')
                {
                    return;
                }
                else if (command == 'M')
                {
                    command = 'L';
                }
                else if (command == 'm')
                {
                    command = 'l';
                }

                bool relative = char.IsLower(command);
                Vector offset = relative ? (Vector)current : new Vector();
                char curve = ' ';
                switch (char.ToUpperInvariant(command))
                {
                    case 'M':
                        {
                            if (!ReadPoint(d, ref pos, offset, out Point point))
                            {
                                return;
                            }

                            current = subpathStart = point;
                            break;
                        }

                    case 'L':
                        {
                            if (!ReadPoint(d, ref pos, offset, out Point point))
                            {
                                return;
                            }

                            AddLine(found, m, current, point);
                            current = point;
                            break;
                        }

                    case 'H':
                        {
                            if (!ReadNumber(d, ref pos, out double x))
                            {
                                return;
                            }

                            Point point = new Point(x + offset.X, current.Y);
                            AddLine(found, m, current, point);
                            current = point;
                            break;
                        }

                    case 'V':
                        {
                            if (!ReadNumber(d, ref pos, out double y))
                            {
                                return;
                            }

                            Point point = new Point(current.X, y + offset.Y);
                            AddLine(found, m, current, point);
                            current = point;
                            break;
                        }

                    case 'C':
                    case 'S':
                        {
                            Point control1 = lastCurve == 'C' ? current + (current - lastControl) : current;
                            if ((char.ToUpperInvariant(command) == 'C' && !ReadPoint(d, ref pos, offset, out control1))
                                || !ReadPoint(d, ref pos, offset, out Point control2)
                                || !ReadPoint(d, ref pos, offset, out Point point))
                            {
                                return;
                            }

                            found.Add(('C', new[] { m.Transform(current), m.Transform(control1), m.Transform(control2), m.Transform(point) }));
                            current = point;
                            lastControl = control2;
                            curve = 'C';
                            break;
                        }

                    case 'Q':
                    case 'T':
                        {
                            Point control = lastCurve == 'Q' ? current + (current - lastControl) : current;
                            if ((char.ToUpperInvariant(command) == 'Q' && !ReadPoint(d, ref pos, offset, out control))
                                || !ReadPoint(d, ref pos, offset, out Point point))
                            {
                                return;
                            }

                            found.Add(('Q', new[] { m.Transform(current), m.Transform(control), m.Transform(point) }));
                            current = point;
                            lastControl = control;
                            curve = 'Q';
                            break;
                        }

                    case 'A':
                        {
                            if (!ReadNumber(d, ref pos, out double rx)
                                || !ReadNumber(d, ref pos, out double ry)
                                || !ReadNumber(d, ref pos, out double rotation)
                                || !ReadFlag(d, ref pos, out bool largeArc)
                                || !ReadFlag(d, ref pos, out bool sweep)
                                || !ReadPoint(d, ref pos, offset, out Point point))
                            {
                                return;
                            }

                            AddArc(found, m, current, rx, ry, rotation, largeArc, sweep, point);
                            current = point;
                            break;
                        }

                    case 'Z':
                        AddLine(found, m, current, subpathStart);
                        current = subpathStart;
                        break;
                    default:
                        return;
                }

                lastCurve = curve;
            }
        }

        private static void SkipSeparators(string text, ref int pos)
        {
            while (pos < text.Length && (char.IsWhiteSpace(text[pos]) || text[pos] == ','))
            {
                pos++;
            }
        }

        /// <summary>
        /// Reads an x, y pair and adds offset (the current point for relative commands).
        /// </summary>
        private static bool ReadPoint(string text, ref int pos, Vector offset, out Point point)
        {
            point = new Point();
            if (!ReadNumber(text, ref pos, out double x) || !ReadNumber(text, ref pos, out double y))
            {
                return false;
            }

            point = new Point(x + offset.X, y + offset.Y);
            return true;
        }

        /// <summary>
        /// Reads an arc flag, a single 0 or 1 that needs no separator after it.
        /// </summary>
        private static bool ReadFlag(string text, ref int pos, out bool flag)
        {
            SkipSeparators(text, ref pos);
            flag = pos < text.Length && text[pos] == '1';
            if (pos < text.Length && (text[pos] == '0' || text[pos] == '1'))
            {
                pos++;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads one number (sign, digits, decimal point, exponent); a sign or a second decimal
        /// point starts the next number, so "1-2.5.5" is 1, -2.5 and .5.
        /// </summary>
        private static bool ReadNumber(string text, ref int pos, out double value)
        {
            value = 0;
            SkipSeparators(text, ref pos);
            int start = pos;
            if (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
            {
                pos++;
            }

            int digits = 0;
            while (pos < text.Length && char.IsDigit(text[pos]))
            {
                pos++;
                digits++;
            }

            if (pos < text.Length && text[pos] == '.')
            {
                pos++;
                while (pos < text.Length && char.IsDigit(text[pos]))
                {
                    pos++;
                    digits++;
                }
            }

            if (digits == 0)
            {
                pos = start;
                return false;
            }

            if (pos + 1 < text.Length && (text[pos] == 'e' || text[pos] == 'E'))
            {
                int exponent = pos + 1;
                if (text[exponent] == '+' || text[exponent] == '-')
                {
                    exponent++;
                }

                if (exponent < text.Length && char.IsDigit(text[exponent]))
                {
                    pos = exponent;
                    while (pos < text.Length && char.IsDigit(text[pos]))
                    {
                        pos++;
                    }
                }
            }

            return double.TryParse(text.AsSpan(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Every number in text, in order, until the first thing that is not one.
        /// </summary>
        private static List<double> ParseNumbers(string text)
        {
            List<double> numbers = new List<double>();
            int pos = 0;
            while (ReadNumber(text, ref pos, out double value))
            {
                numbers.Add(value);
            }

            return numbers;
        }

        /// <summary>
        /// A length in user units (px): a number with an optional unit px, in, cm, mm, pt, pc or em.
        /// Missing text, a percentage or an unknown unit gives fallback.
        /// </summary>
        private static double ParseLength(string text, double fallback)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return fallback;
            }

            int pos = 0;
            text = text.Trim();
            if (!ReadNumber(text, ref pos, out double value))
            {
                return fallback;
            }

            switch (text.Substring(pos).Trim().ToLowerInvariant())
            {
                case "":
                case "px":
                    return value;
                case "in":
                    return value * 96;
                case "cm":
                    return value * 96 / 2.54;
                case "mm":
                    return value * 96 / 25.4;
                case "pt":
                    return value * 96 / 72;
                case "pc":
                    return value * 16;
                case "em":
                    return value * 16;
                default:
                    return fallback;
            }
        }

        /// <summary>
        /// The viewBox's min-x, min-y, width and height, or null when it is missing or its width or
        /// height is not above zero.
        /// </summary>
        private static double[] ParseViewBox(string text)
        {
            List<double> numbers = ParseNumbers(text ?? "");
            if (numbers.Count < 4 || numbers[2] <= 0 || numbers[3] <= 0)
            {
                return null;
            }

            return numbers.Take(4).ToArray();
        }

        /// <summary>
        /// The transform attribute's list (matrix, translate, scale, rotate, skewX, skewY) as one
        /// matrix that applies the rightmost first.
        /// </summary>
        private static Matrix ParseTransform(string text)
        {
            Matrix result = Matrix.Identity;
            if (string.IsNullOrWhiteSpace(text))
            {
                return result;
            }

            foreach (string part in text.Split(')'))
            {
                int open = part.IndexOf('(');
                if (open < 0)
                {
                    continue;
                }

                string name = part.Substring(0, open).Trim(' ', ',', '\t', '\r', '\n');
                List<double> a = ParseNumbers(part.Substring(open + 1));
                Matrix step = Matrix.Identity;
                switch (name)
                {
                    case "matrix" when a.Count >= 6:
                        step = new Matrix(a[0], a[1], a[2], a[3], a[4], a[5]);
                        break;
                    case "translate" when a.Count >= 1:
                        step.Translate(a[0], a.Count > 1 ? a[1] : 0);
                        break;
                    case "scale" when a.Count >= 1:
                        step.Scale(a[0], a.Count > 1 ? a[1] : a[0]);
                        break;
                    case "rotate" when a.Count >= 1:
                        if (a.Count >= 3)
                        {
                            step.RotateAt(a[0], a[1], a[2]);
                        }
                        else
                        {
                            step.Rotate(a[0]);
                        }

                        break;
                    case "skewX" when a.Count >= 1:
                        step.Skew(a[0], 0);
                        break;
                    case "skewY" when a.Count >= 1:
                        step.Skew(0, a[0]);
                        break;
                }

                // Each later entry applies to the points before the ones already read.
                result = step * result;
            }

            return result;
        }
    }
}
