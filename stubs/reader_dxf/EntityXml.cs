// Part of the stand-in for reader_dxf.exe: turns DXF entities into the XML the plasma program reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace reader_dxf
{
    /// <summary>
    /// Builds the XML document the plasma program reads (DXF.ReadXMLAndPassValues): a root
    /// "entities" element holding, in drawing order,
    /// <list type="bullet">
    /// <item>"line" with "start" and "end" as "x,y";</item>
    /// <item>"arc" with "center" as "x,y", "radius", and "startAngle"/"endAngle" in degrees, the arc
    /// running counter-clockwise from start to end;</item>
    /// <item>"circle" with "center" and "radius";</item>
    /// <item>"LWpolyline" (from LWPOLYLINE) or "polyline" (from POLYLINE) with one "vertex" per
    /// vertex as "x,y" (or "x,y,z" for a 3D polyline), "dimension" (2 or 3) and "closed";</item>
    /// <item>"spline" with "degree", "closed", one "controlPoint" per control point as "x,y" and
    /// one "knot" holding the whole knot vector as comma-separated values.</item>
    /// </list>
    /// A polyline segment with a bulge is an arc, so a polyline with bulges is given as its
    /// segments: a "line" for each straight one and an "arc" for each bulged one. Numbers are written
    /// in the invariant culture, in the shortest form that reads back exactly.
    /// </summary>
    public static class EntityXml
    {
        /// <summary>
        /// Builds the document for <paramref name="entities"/>. Entities of other kinds are left out.
        /// </summary>
        /// <param name="entities">The entities of the DXF file.</param>
        /// <returns>The XML document.</returns>
        public static XDocument Build(List<DxfEntity> entities)
        {
            XElement root = new XElement("entities");
            foreach (DxfEntity entity in entities)
            {
                switch (entity.Name)
                {
                    case "LINE":
                        root.Add(Line(entity.GetDouble(10), entity.GetDouble(20), entity.GetDouble(11), entity.GetDouble(21)));
                        break;
                    case "ARC":
                        AddArc(root, entity);
                        break;
                    case "CIRCLE":
                        AddCircle(root, entity);
                        break;
                    case "LWPOLYLINE":
                        AddLwPolyline(root, entity);
                        break;
                    case "POLYLINE":
                        AddPolyline(root, entity);
                        break;
                    case "SPLINE":
                        AddSpline(root, entity);
                        break;
                }
            }
            return new XDocument(root);
        }

        /// <summary>
        /// Adds an ARC. A mirrored arc (extrusion down Z) is seen from below: its centre's X and its
        /// angles are mirrored, which also swaps start and end.
        /// </summary>
        private static void AddArc(XElement root, DxfEntity entity)
        {
            double centerX = entity.GetDouble(10);
            double startAngle = entity.GetDouble(50);
            double endAngle = entity.GetDouble(51);
            if (entity.IsMirrored)
            {
                centerX = -centerX;
                (startAngle, endAngle) = (180 - endAngle, 180 - startAngle);
            }
            root.Add(Arc(centerX, entity.GetDouble(20), entity.GetDouble(40), startAngle, endAngle));
        }

        /// <summary>
        /// Adds a CIRCLE; a mirrored one has its centre's X mirrored.
        /// </summary>
        private static void AddCircle(XElement root, DxfEntity entity)
        {
            double centerX = entity.IsMirrored ? -entity.GetDouble(10) : entity.GetDouble(10);
            root.Add(new XElement("circle",
                new XElement("center", Point(centerX, entity.GetDouble(20))),
                new XElement("radius", Number(entity.GetDouble(40)))));
        }

        /// <summary>
        /// Adds an LWPOLYLINE. Each vertex is a 10/20 pair, and a 42 pair after it is the bulge of the
        /// segment that starts there. Flag 1 of group 70 closes it.
        /// </summary>
        private static void AddLwPolyline(XElement root, DxfEntity entity)
        {
            List<double[]> vertices = new List<double[]>();
            foreach (GroupPair pair in entity.Pairs)
            {
                switch (pair.Code)
                {
                    case 10:
                        vertices.Add(new double[] { pair.AsDouble(), 0, 0 });
                        break;
                    case 20:
                        if (vertices.Count > 0)
                        {
                            vertices[vertices.Count - 1][1] = pair.AsDouble();
                        }
                        break;
                    case 42:
                        if (vertices.Count > 0)
                        {
                            vertices[vertices.Count - 1][2] = pair.AsDouble();
                        }
                        break;
                }
            }
            AddPlanarPolyline(root, "LWpolyline", vertices, (entity.GetInt(70) & 1) != 0, entity.IsMirrored);
        }

        /// <summary>
        /// Adds a POLYLINE with its VERTEX entities. Polygon and polyface meshes (flags 16 and 64 of
        /// group 70) are no outlines and are left out, and so are the frame control points of a
        /// spline-fit polyline (vertex flag 16). A 3D polyline (flag 8) keeps its Z values.
        /// </summary>
        private static void AddPolyline(XElement root, DxfEntity entity)
        {
            int flags = entity.GetInt(70);
            if ((flags & (16 | 64)) != 0)
            {
                return;
            }
            bool closed = (flags & 1) != 0;
            List<double[]> vertices = new List<double[]>();
            foreach (DxfEntity vertex in entity.Vertices)
            {
                if ((vertex.GetInt(70) & 16) != 0)
                {
                    continue;
                }
                vertices.Add(new double[] { vertex.GetDouble(10), vertex.GetDouble(20), vertex.GetDouble(42), vertex.GetDouble(30) });
            }

            if ((flags & 8) != 0)
            {
                XElement polyline = new XElement("polyline");
                foreach (double[] vertex in vertices)
                {
                    polyline.Add(new XElement("vertex", Number(vertex[0]) + "," + Number(vertex[1]) + "," + Number(vertex[3])));
                }
                polyline.Add(new XElement("dimension", 3), new XElement("closed", closed));
                root.Add(polyline);
                return;
            }
            AddPlanarPolyline(root, "polyline", vertices, closed, entity.IsMirrored);
        }

        /// <summary>
        /// Adds a 2D polyline whose vertices are { x, y, bulge, ... }: as one polyline element when no
        /// segment is bulged, otherwise as its segments, a line for each straight one and an arc for
        /// each bulged one. A mirrored polyline has its X values and bulges mirrored.
        /// </summary>
        private static void AddPlanarPolyline(XElement root, string elementName, List<double[]> vertices, bool closed, bool mirrored)
        {
            if (vertices.Count == 0)
            {
                return;
            }
            bool bulged = false;
            foreach (double[] vertex in vertices)
            {
                if (mirrored)
                {
                    vertex[0] = -vertex[0];
                    vertex[2] = -vertex[2];
                }
                bulged |= vertex[2] != 0;
            }

            if (!bulged)
            {
                XElement polyline = new XElement(elementName);
                foreach (double[] vertex in vertices)
                {
                    polyline.Add(new XElement("vertex", Point(vertex[0], vertex[1])));
                }
                polyline.Add(new XElement("dimension", 2), new XElement("closed", closed));
                root.Add(polyline);
                return;
            }

            int segmentCount = closed ? vertices.Count : vertices.Count - 1;
            for (int i = 0; i < segmentCount; i++)
            {
                double[] start = vertices[i];
                double[] end = vertices[(i + 1) % vertices.Count];
                if (start[2] == 0)
                {
                    root.Add(Line(start[0], start[1], end[0], end[1]));
                }
                else
                {
                    AddBulgeArc(root, start[0], start[1], end[0], end[1], start[2]);
                }
            }
        }

        /// <summary>
        /// Adds the arc of a polyline segment from (x1, y1) to (x2, y2) with the given bulge: the
        /// tangent of a quarter of the included angle, positive for a counter-clockwise arc. A
        /// clockwise arc is given from its end, as arcs run counter-clockwise.
        /// </summary>
        private static void AddBulgeArc(XElement root, double x1, double y1, double x2, double y2, double bulge)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            double chord = Math.Sqrt(dx * dx + dy * dy);
            if (chord == 0)
            {
                return;
            }
            double includedAngle = 4 * Math.Atan(Math.Abs(bulge));
            double radius = chord / (2 * Math.Sin(includedAngle / 2));
            // From the chord's midpoint the centre lies along the chord's left normal for a
            // counter-clockwise arc and its right normal for a clockwise one. Past a half turn the
            // signed distance turns negative and the centre crosses the chord.
            double distance = chord / (2 * Math.Tan(includedAngle / 2)) * Math.Sign(bulge);
            double centerX = (x1 + x2) / 2 - dy / chord * distance;
            double centerY = (y1 + y2) / 2 + dx / chord * distance;
            double startAngle = Math.Atan2(y1 - centerY, x1 - centerX) * 180 / Math.PI;
            double endAngle = Math.Atan2(y2 - centerY, x2 - centerX) * 180 / Math.PI;
            if (bulge < 0)
            {
                (startAngle, endAngle) = (endAngle, startAngle);
            }
            root.Add(Arc(centerX, centerY, radius, startAngle, endAngle));
        }

        /// <summary>
        /// Adds a SPLINE: degree (71), flags (70, 1 = closed), knots (40) and control points
        /// (10/20). Weights are not read. A spline with fewer than two control points is left out.
        /// </summary>
        private static void AddSpline(XElement root, DxfEntity entity)
        {
            List<double[]> controlPoints = new List<double[]>();
            foreach (GroupPair pair in entity.Pairs)
            {
                if (pair.Code == 10)
                {
                    controlPoints.Add(new double[] { pair.AsDouble(), 0 });
                }
                else if (pair.Code == 20 && controlPoints.Count > 0)
                {
                    controlPoints[controlPoints.Count - 1][1] = pair.AsDouble();
                }
            }
            if (controlPoints.Count < 2)
            {
                return;
            }

            int degree = entity.GetInt(71, 3);
            List<double> knots = entity.GetDoubles(40);

            XElement spline = new XElement("spline",
                new XElement("degree", degree),
                new XElement("closed", (entity.GetInt(70) & 1) != 0));
            foreach (double[] point in controlPoints)
            {
                spline.Add(new XElement("controlPoint", Point(point[0], point[1])));
            }
            List<string> knotTexts = new List<string>();
            foreach (double knot in knots)
            {
                knotTexts.Add(Number(knot));
            }
            spline.Add(new XElement("knot", string.Join(",", knotTexts)));
            root.Add(spline);
        }

        /// <summary>
        /// Makes a "line" element.
        /// </summary>
        private static XElement Line(double startX, double startY, double endX, double endY)
        {
            return new XElement("line",
                new XElement("start", Point(startX, startY)),
                new XElement("end", Point(endX, endY)));
        }

        /// <summary>
        /// Makes an "arc" element. The angles are brought into [0, 360); an arc whose end angle is a
        /// whole turn from its start angle keeps that turn, so it stays a full circle.
        /// </summary>
        private static XElement Arc(double centerX, double centerY, double radius, double startAngle, double endAngle)
        {
            double start = NormalizeAngle(startAngle);
            double end = NormalizeAngle(endAngle);
            if (start == end && startAngle != endAngle)
            {
                end = start + 360;
            }
            return new XElement("arc",
                new XElement("center", Point(centerX, centerY)),
                new XElement("radius", Number(radius)),
                new XElement("startAngle", Number(start)),
                new XElement("endAngle", Number(end)));
        }

        /// <summary>
        /// Brings an angle in degrees into [0, 360).
        /// </summary>
        private static double NormalizeAngle(double angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }

        /// <summary>
        /// Writes a point as "x,y".
        /// </summary>
        private static string Point(double x, double y)
        {
            return Number(x) + "," + Number(y);
        }

        /// <summary>
        /// Writes a number in the invariant culture, in the shortest form that reads back exactly.
        /// </summary>
        private static string Number(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
