// Stand-in for the SVG-to-WPF library: turns an SVG document's shapes into a WPF image.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;

namespace Svg2Xaml
{
    /// <summary>
    /// Reads SVG documents into WPF drawings: path (M, L, H, V, C, S, Q, T, A, Z, absolute and
    /// relative), line, polyline, polygon, rect, circle and ellipse, inside nested groups, with
    /// their transform, fill, stroke, stroke-width and fill-rule (as attributes or in style, passed
    /// down from groups), in the root's viewBox scaled to its width and height. Text, gradients and
    /// other elements are left out.
    /// </summary>
    public static class SvgReader
    {
        /// <summary>
        /// Reads an SVG document from <paramref name="stream"/> into an image whose size is the
        /// root's width and height (or its viewBox), so an empty document still gives a blank image
        /// of that size.
        /// </summary>
        /// <param name="stream">The SVG document.</param>
        /// <returns>The drawing as a frozen image.</returns>
        public static DrawingImage Load(Stream stream)
        {
            ArgumentNullException.ThrowIfNull(stream);
            XmlReaderSettings settings = new() { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            XElement root;
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                root = XDocument.Load(reader).Root;
            }

            DrawingGroup content = new DrawingGroup();
            // The root's own paint (e.g. fill="none" stroke="black") is passed down like a group's.
            Draw(root, content, Brushes.Black, null, 1, FillRule.Nonzero);

            List<double> viewBox = Numbers((string)root.Attribute("viewBox"));
            double width = Length((string)root.Attribute("width"));
            double height = Length((string)root.Attribute("height"));
            Rect box = Rect.Empty;
            if (viewBox.Count >= 4 && viewBox[2] > 0 && viewBox[3] > 0)
            {
                box = new Rect(viewBox[0], viewBox[1], viewBox[2], viewBox[3]);
            }
            else if (width > 0 && height > 0)
            {
                box = new Rect(0, 0, width, height);
            }

            DrawingGroup image = new DrawingGroup();
            if (!box.IsEmpty)
            {
                // A transparent page keeps the image at the page's size, and the clip cuts off
                // whatever lies outside it.
                image.Children.Add(new GeometryDrawing(Brushes.Transparent, null, new RectangleGeometry(box)));
                content.ClipGeometry = new RectangleGeometry(box);
                double scaleX = width > 0 ? width / box.Width : (height > 0 ? height / box.Height : 1);
                double scaleY = height > 0 ? height / box.Height : scaleX;
                double scale = Math.Min(scaleX, scaleY);
                Matrix toPage = Matrix.Identity;
                toPage.Translate(-box.X, -box.Y);
                toPage.Scale(scale, scale);
                image.Transform = new MatrixTransform(toPage);
            }

            image.Children.Add(content);
            DrawingImage result = new DrawingImage(image);
            result.Freeze();
            return result;
        }

        private static void DrawChildren(XElement parent, DrawingGroup target, Brush fill, Brush stroke, double strokeWidth, FillRule fillRule)
        {
            foreach (XElement element in parent.Elements())
            {
                Draw(element, target, fill, stroke, strokeWidth, fillRule);
            }
        }

        /// <summary>
        /// Adds element's drawing to target, with the paint it inherits unless it sets its own.
        /// </summary>
        private static void Draw(XElement element, DrawingGroup target, Brush fill, Brush stroke, double strokeWidth, FillRule fillRule)
        {
            if (Property(element, "display") == "none")
            {
                return;
            }

            fill = Paint(Property(element, "fill"), fill);
            stroke = Paint(Property(element, "stroke"), stroke);
            string widthText = Property(element, "stroke-width");
            strokeWidth = widthText != null ? Length(widthText) : strokeWidth;
            string ruleText = Property(element, "fill-rule");
            fillRule = ruleText == "evenodd" ? FillRule.EvenOdd : ruleText == "nonzero" ? FillRule.Nonzero : fillRule;

            Matrix transform = Transform((string)element.Attribute("transform"));
            if (!transform.IsIdentity)
            {
                DrawingGroup group = new DrawingGroup { Transform = new MatrixTransform(transform) };
                target.Children.Add(group);
                target = group;
            }

            double Attr(string name)
            {
                return Length((string)element.Attribute(name));
            }

            Geometry geometry = null;
            switch (element.Name.LocalName)
            {
                case "g":
                case "a":
                case "svg":
                    DrawChildren(element, target, fill, stroke, strokeWidth, fillRule);
                    return;
                case "path":
                    geometry = PathData((string)element.Attribute("d") ?? "");
                    break;
                case "line":
                    geometry = new LineGeometry(new Point(Attr("x1"), Attr("y1")), new Point(Attr("x2"), Attr("y2")));
                    break;
                case "polyline":
                case "polygon":
                    List<double> coordinates = Numbers((string)element.Attribute("points"));
                    if (coordinates.Count >= 4)
                    {
                        PathFigure figure = new PathFigure { StartPoint = new Point(coordinates[0], coordinates[1]), IsClosed = element.Name.LocalName == "polygon" };
                        for (int i = 2; i + 1 < coordinates.Count; i += 2)
                        {
                            figure.Segments.Add(new LineSegment(new Point(coordinates[i], coordinates[i + 1]), true));
                        }

                        geometry = new PathGeometry(new[] { figure });
                    }

                    break;
                case "rect":
                    double rx = Attr("rx");
                    double ry = Attr("ry");
                    rx = element.Attribute("rx") == null ? ry : rx;
                    ry = element.Attribute("ry") == null ? rx : ry;
                    if (Attr("width") > 0 && Attr("height") > 0)
                    {
                        geometry = new RectangleGeometry(new Rect(Attr("x"), Attr("y"), Attr("width"), Attr("height")), rx, ry);
                    }

                    break;
                case "circle":
                    geometry = new EllipseGeometry(new Point(Attr("cx"), Attr("cy")), Attr("r"), Attr("r"));
                    break;
                case "ellipse":
                    geometry = new EllipseGeometry(new Point(Attr("cx"), Attr("cy")), Attr("rx"), Attr("ry"));
                    break;
            }

            if (geometry == null || (fill == null && stroke == null))
            {
                return;
            }

            if (geometry is PathGeometry path)
            {
                path.FillRule = fillRule;
            }

            Pen pen = stroke != null && strokeWidth > 0 ? new Pen(stroke, strokeWidth) : null;
            target.Children.Add(new GeometryDrawing(fill, pen, geometry));
        }

        /// <summary>
        /// A property from the style attribute, or else from the attribute of that name; null when
        /// neither sets it.
        /// </summary>
        private static string Property(XElement element, string name)
        {
            foreach (string declaration in ((string)element.Attribute("style") ?? "").Split(';'))
            {
                int colon = declaration.IndexOf(':');
                if (colon > 0 && declaration.Substring(0, colon).Trim() == name)
                {
                    return declaration.Substring(colon + 1).Trim();
                }
            }

            return ((string)element.Attribute(name))?.Trim();
        }

        /// <summary>
        /// A paint: none, a colour (#rgb, #rrggbb, a name, rgb(r, g, b)), or inherited when not
        /// set; anything else (a gradient) is drawn black.
        /// </summary>
        private static Brush Paint(string text, Brush inherited)
        {
            if (text == null || text == "inherit")
            {
                return inherited;
            }

            if (text == "none")
            {
                return null;
            }

            if (text.StartsWith("rgb(", StringComparison.OrdinalIgnoreCase))
            {
                List<double> rgb = Numbers(text.Substring(4));
                if (rgb.Count >= 3)
                {
                    return new SolidColorBrush(Color.FromRgb((byte)Math.Clamp(rgb[0], 0, 255), (byte)Math.Clamp(rgb[1], 0, 255), (byte)Math.Clamp(rgb[2], 0, 255)));
                }
            }

            if (text.StartsWith("#") && text.Length == 4)
            {
                text = "#" + text[1] + text[1] + text[2] + text[2] + text[3] + text[3];
            }

            // Anything ColorConverter cannot read, such as a url(#id) reference to a gradient,
            // falls back to solid black in this stub, whereas Svg2Xaml looks up linear and radial
            // gradients and paints with gradient brushes.
            try
            {
                return new SolidColorBrush((Color)ColorConverter.ConvertFromString(text));
            }
            catch (Exception)
            {
                return Brushes.Black;
            }
        }

        /// <summary>
        /// The path data as figures. Data after the first error is left out.
        /// </summary>
        private static PathGeometry PathData(string d)
        {
            PathGeometry geometry = new PathGeometry();
            PathFigure figure = null;
            Point current = new Point();
            Point start = new Point();
            Point control = new Point();
            char previous = ' ';
            char command = ' ';
            int pos = 0;

            while (true)
            {
                Skip(d, ref pos);
                if (pos >= d.Length)
                {
                    return geometry;
                }

                if (char.IsLetter(d[pos]))
                {
                    command = d[pos++];
                }
                else if (command == ' ' || command == 'Z' || command == 'z')
                {
                    return geometry;
                }
                else if (command == 'M' || command == 'm')
                {
                    command = command == 'M' ? 'L' : 'l';
                }

                Vector offset = char.IsLower(command) ? (Vector)current : new Vector();
                char upper = char.ToUpperInvariant(command);
                if (upper == 'M')
                {
                    if (!Pair(d, ref pos, offset, out current))
                    {
                        return geometry;
                    }

                    start = current;
                    figure = new PathFigure { StartPoint = current };
                    geometry.Figures.Add(figure);
                    previous = upper;
                    continue;
                }

                if (figure == null)
                {
                    figure = new PathFigure { StartPoint = current };
                    geometry.Figures.Add(figure);
                }

                Point c1 = previous == 'C' || previous == 'S' ? current + (current - control) : current;
                Point q1 = previous == 'Q' || previous == 'T' ? current + (current - control) : current;
                Point point;
                double x;
                switch (upper)
                {
                    case 'L':
                        if (!Pair(d, ref pos, offset, out point))
                        {
                            return geometry;
                        }

                        figure.Segments.Add(new LineSegment(point, true));
                        break;
                    case 'H':
                    case 'V':
                        if (!Number(d, ref pos, out x))
                        {
                            return geometry;
                        }

                        point = upper == 'H' ? new Point(x + offset.X, current.Y) : new Point(current.X, x + offset.Y);
                        figure.Segments.Add(new LineSegment(point, true));
                        break;
                    case 'C':
                    case 'S':
                        if ((upper == 'C' && !Pair(d, ref pos, offset, out c1)) || !Pair(d, ref pos, offset, out control) || !Pair(d, ref pos, offset, out point))
                        {
                            return geometry;
                        }

                        figure.Segments.Add(new BezierSegment(c1, control, point, true));
                        break;
                    case 'Q':
                    case 'T':
                        if ((upper == 'Q' && !Pair(d, ref pos, offset, out q1)) || !Pair(d, ref pos, offset, out point))
                        {
                            return geometry;
                        }

                        control = q1;
                        figure.Segments.Add(new QuadraticBezierSegment(q1, point, true));
                        break;
                    case 'A':
                        if (!Number(d, ref pos, out double rx) || !Number(d, ref pos, out double ry) || !Number(d, ref pos, out double rotation)
                            || !Flag(d, ref pos, out bool large) || !Flag(d, ref pos, out bool sweep) || !Pair(d, ref pos, offset, out point))
                        {
                            return geometry;
                        }

                        figure.Segments.Add(new ArcSegment(point, new Size(Math.Abs(rx), Math.Abs(ry)), rotation, large, sweep ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true));
                        break;
                    case 'Z':
                        figure.IsClosed = true;
                        figure = null;
                        point = start;
                        break;
                    default:
                        return geometry;
                }

                current = point;
                previous = upper;
            }
        }

        private static void Skip(string text, ref int pos)
        {
            while (pos < text.Length && (char.IsWhiteSpace(text[pos]) || text[pos] == ','))
            {
                pos++;
            }
        }

        private static bool Pair(string text, ref int pos, Vector offset, out Point point)
        {
            bool read = Number(text, ref pos, out double x) & Number(text, ref pos, out double y);
            point = new Point(x + offset.X, y + offset.Y);
            return read;
        }

        private static bool Flag(string text, ref int pos, out bool flag)
        {
            Skip(text, ref pos);
            bool read = pos < text.Length && (text[pos] == '0' || text[pos] == '1');
            flag = read && text[pos++] == '1';
            return read;
        }

        /// <summary>
        /// One number; a sign or a second decimal point starts the next one ("1-2.5.5" is 1, -2.5,
        /// .5).
        /// </summary>
        private static bool Number(string text, ref int pos, out double value)
        {
            value = 0;
            Skip(text, ref pos);
            int begin = pos;
            if (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
            {
                pos++;
            }

            int digits = 0;
            bool dot = false;
            while (pos < text.Length && (char.IsDigit(text[pos]) || (text[pos] == '.' && !dot)))
            {
                dot |= text[pos] == '.';
                digits += char.IsDigit(text[pos]) ? 1 : 0;
                pos++;
            }

            if (digits > 0 && pos + 1 < text.Length && (text[pos] == 'e' || text[pos] == 'E'))
            {
                int exponent = pos + 1 + (text[pos + 1] == '+' || text[pos + 1] == '-' ? 1 : 0);
                if (exponent < text.Length && char.IsDigit(text[exponent]))
                {
                    pos = exponent;
                    while (pos < text.Length && char.IsDigit(text[pos]))
                    {
                        pos++;
                    }
                }
            }

            if (digits == 0)
            {
                pos = begin;
                return false;
            }

            return double.TryParse(text.AsSpan(begin, pos - begin), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private static List<double> Numbers(string text)
        {
            List<double> numbers = new List<double>();
            int pos = 0;
            while (text != null && Number(text, ref pos, out double value))
            {
                numbers.Add(value);
            }

            return numbers;
        }

        /// <summary>
        /// A length in px (units px, in, cm, mm, pt, pc); 0 when missing, a percentage or unknown.
        /// </summary>
        private static double Length(string text)
        {
            int pos = 0;
            if (text == null || !Number(text, ref pos, out double value))
            {
                return 0;
            }

            switch (text.Substring(pos).Trim())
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
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The transform list (matrix, translate, scale, rotate, skewX, skewY) as one matrix that
        /// applies the rightmost first.
        /// </summary>
        private static Matrix Transform(string text)
        {
            Matrix result = Matrix.Identity;
            foreach (string part in (text ?? "").Split(')'))
            {
                int open = part.IndexOf('(');
                if (open < 0)
                {
                    continue;
                }

                List<double> arguments = Numbers(part.Substring(open + 1));
                Matrix step = Matrix.Identity;
                switch (part.Substring(0, open).Trim(' ', ',', '\t', '\r', '\n'))
                {
                    case "matrix" when arguments.Count >= 6:
                        step = new Matrix(arguments[0], arguments[1], arguments[2], arguments[3], arguments[4], arguments[5]);
                        break;
                    case "translate" when arguments.Count >= 1:
                        step.Translate(arguments[0], arguments.Count > 1 ? arguments[1] : 0);
                        break;
                    case "scale" when arguments.Count >= 1:
                        step.Scale(arguments[0], arguments.Count > 1 ? arguments[1] : arguments[0]);
                        break;
                    case "rotate" when arguments.Count >= 3:
                        step.RotateAt(arguments[0], arguments[1], arguments[2]);
                        break;
                    case "rotate" when arguments.Count >= 1:
                        step.Rotate(arguments[0]);
                        break;
                    case "skewX" when arguments.Count >= 1:
                        step.Skew(arguments[0], 0);
                        break;
                    case "skewY" when arguments.Count >= 1:
                        step.Skew(0, arguments[0]);
                        break;
                }

                result = step * result;
            }

            return result;
        }
    }
}
