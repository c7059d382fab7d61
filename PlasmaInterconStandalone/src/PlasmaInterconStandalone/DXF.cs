/*
 * Imports a DXF drawing as a list of cut events. An external reader converts the file to XML,
 * which is polled for and parsed into lines, arcs, circles, polylines and splines, all appended to
 * one shared event list. The file constructor then runs a fixed pipeline over that list: chain
 * touching pieces end to start, drop single points, bridge tiny gaps, insert rapid moves where
 * pieces do not meet, wrap each run between rapids into a group, order groups by enclosed area,
 * halve every cut, and drop empty groups. The error field records whether the XML loaded. The
 * parameterless constructor only asks for a file and copies it under a random temporary name; it
 * does not parse it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using System.Windows.Media;
using System.Diagnostics;
using System.IO;
using netDxf;
using netDxf.Entities;
using NestingLibPort.Data;
using NestingLibPort.Util;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Holds one imported drawing: the event list the pipeline builds, the tolerances it compares
    /// points with, and the load result.
    /// </summary>
    class DXF
    {
        /// <summary>
        /// Reassigned by each pipeline stage, and read by the methods that chain, flip and insert
        /// events in place.
        /// </summary>
        readonly List<Data> dxfEvents;
        /// <summary>
        /// Distance within which two points count as the same when chaining cuts and deciding on
        /// rapids, and the upper limit of a gap that FillGaps bridges.
        /// </summary>
        readonly double gapTolerance; 
        /// <summary>
        /// FillGaps bridges a gap only if it is longer than this, so points closer than it count as
        /// already joined.
        /// </summary>
        readonly double gapToleranceLowerBound; 

        /// <summary>
        /// Set only by LoadDXFFile, to the bare name of the temporary copy with no folder; it stays
        /// null if the dialog is cancelled or the copy fails.
        /// </summary>
        string dxfFileName;
        /// <summary>
        /// Set to NoError only once an XML file loads; ParseDXF sets DXFBadXML if loading or
        /// reading fails.
        /// </summary>
        Constants.Errors error;
        /// <summary>
        /// With both tolerances left at their equal defaults, FillGaps never inserts a line,
        /// because no length can be at most 1e-9 and also above 1e-9. A missing file leaves the
        /// event list empty and runs no stage.
        /// </summary>
        public DXF(string dxfFileName, double vectorMinimum, double gapTolerance = 1e-9, double gapToleranceLowerBound = 1e-9)
        {
            dxfEvents = new List<Data>();
            this.gapTolerance = gapTolerance;
            this.gapToleranceLowerBound = gapToleranceLowerBound;

            if (File.Exists(dxfFileName))
            {
                ParseDXF(dxfFileName, vectorMinimum);
                // ParseDXF sets the error only if an XML file turns up: it loads, fails to load, or
                // its reading throws. If none appears within the polling window, the error keeps
                // its default.
                if (error != Constants.Errors.NoError)
                {
                    return;
                }
                // A readable XML with no recognised entities ends up here, and the pipeline is
                // skipped.
                if (dxfEvents.Count == 0)
                {
                    error = Constants.Errors.DXFEmptyFile;
                    return;
                }
                // Chaining runs before AddRapids, so rapids are only added where the reordered
                // pieces still fail to meet.
                MakeContinuousCuts();
                dxfEvents = HelperFunctions.RemoveSinglePointsFrom(dxfEvents, this.gapTolerance);
                dxfEvents = FillGaps(dxfEvents);
                // Rapids mark the breaks that CombineContours uses to split the list into groups,
                // so this must run first.
                AddRapids();
                dxfEvents = CombineContours(dxfEvents);
                // Groups are sorted by area, smallest first, so smaller shapes, such as holes
                // inside a part, come before the larger outlines around them.
                dxfEvents = OrderByInsideOutsideCuts(dxfEvents, "DXF");
                // Each cut is halved only after grouping, so the halves stay inside the same
                // group.
                dxfEvents = SplitEvents(dxfEvents);
                // Removes any group left empty, together with the item just before it.
                dxfEvents = RemoveEmptyItems(dxfEvents);
            }
        }
        /// <summary>
        /// Only picks and copies a file. The event list stays null, because only the other
        /// constructor creates it.
        /// </summary>
        public DXF()
        {
            LoadDXFFile();
        }
        public string GetDXFName()
        {
            return dxfFileName;
        }
        public List<Data> GetEventList()
        {
            return dxfEvents;
        }
        public Constants.Errors GetError()
        {
            return error;
        }
        /// <summary>
        /// Waits for the reader's output instead of for the process. The constructor's later stages
        /// rely on the events this adds and on the error it sets.
        /// </summary>
        void ParseDXF(string dxfFileName, double vectorMinimum)
        {
            // The reader is started without waiting for it to exit; the polling loop below is what
            // waits for its output.
            LaunchCommandLineApp(dxfFileName);

            string tempDirectory = Directory.GetCurrentDirectory();
            // The current directory changes for the whole process. It is put back once the polling
            // ends, whether the read succeeded or not.
            Directory.SetCurrentDirectory("C:\\Plasma Intercon");

            // The name must end in a three-letter extension: "part.dxf" becomes "part." and then
            // "part.xml".
            string XMLFileName = dxfFileName[..^3]; // get rid of "dxf"
            XMLFileName += "xml";

            // Up to 50 checks, 400 ms apart, so about 20 seconds plus read time before giving up
            // with nothing read.
            for (int i = 0; i < 50; i++)
            {
                if (File.Exists(XMLFileName))
                {
                    // A read or delete that throws, for example while the reader still holds the
                    // file, is retried on the next pass. The entities the failed pass read are
                    // dropped first, so the retry does not add them twice, and the error stays set
                    // unless a later read succeeds.
                    try
                    {
                        // If loading fails inside this call, it sets DXFBadXML and returns without
                        // throwing, so both files are still deleted and the loop stops with that
                        // error.
                        ReadXMLAndPassValues(XMLFileName, vectorMinimum);
                        File.Delete(dxfFileName);
                        File.Delete(XMLFileName);
                    }
                    catch
                    {
                        dxfEvents.Clear();
                        error = Constants.Errors.DXFBadXML;
                        continue;
                    }
                    break;
                }
                // Reached only when the XML is not there yet; a failed read skips this wait
                // through continue and retries at once.
                System.Threading.Thread.Sleep(400);
            }
            Directory.SetCurrentDirectory(tempDirectory);
        }
        
        /// <summary>
        /// The file name is wrapped in quotes so a path with spaces reaches the reader as one
        /// argument.
        /// </summary>
        static void LaunchCommandLineApp(string name)
        {
            // Disposing the Process object releases its handle; the reader goes on running.
            using var process = new Process();
            var procStartInfo = new ProcessStartInfo()
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "C:\\Plasma Intercon\\reader_dxf.exe",
                WorkingDirectory = "C:\\Plasma Intercon\\",
                Arguments = "\"" + name + "\""
            };
            process.StartInfo = procStartInfo;
            process.Start();
        }
        /// <summary>
        /// Appends one event, or a run of events, for each recognised child of the root "entities"
        /// element; other children are ignored. A value that fails to parse throws out of this
        /// method, and ParseDXF then clears the list and retries.
        /// </summary>
        void ReadXMLAndPassValues(string fileName, double vectorMinimum)
        {
            var xmlFile = new XmlDocument();

            try
            {
                xmlFile.Load(fileName);
            }
            catch
            {
                error = Constants.Errors.DXFBadXML;
                return;
            }
            // Set before any entity is read, so a later parse exception still leaves NoError until
            // ParseDXF's catch overwrites it.
            error = Constants.Errors.NoError;

            // An XPath name relative to the document node, so this only matches when the root
            // element itself is named "entities".
            foreach (XmlNode current in xmlFile.SelectNodes("entities"))
            {
                foreach (XmlNode chunk in current.ChildNodes)
                {
                    //LINES--------------------------------------------------------------------------------------
                    if (chunk.Name == "line")
                    {
                        // Coordinates missing from the element stay 0, so a line with no "end"
                        // runs to the origin.
                        double startX = 0;
                        double startY = 0;
                        double endX = 0;
                        double endY = 0;
                        foreach (XmlNode value in chunk.ChildNodes)
                        {
                            if (value.Name == "start")
                            {
                                // X is the text before the comma and Y the text after it: "12.5,3"
                                // gives 12.5 and 3.
                                startX = Convert.ToDouble(value.InnerText.Substring(0, value.InnerText.IndexOf(",", 0)));
                                startY = Convert.ToDouble(value.InnerText.Substring(value.InnerText.IndexOf(",", 0) + 1));
                            }
                            if(value.Name == "end")
                            {

                                // A value with no comma gives IndexOf -1, and Substring then
                                // throws, which aborts the whole read.
                                endX = Convert.ToDouble(value.InnerText.Substring(0, value.InnerText.IndexOf(",", 0)));
                                endY = Convert.ToDouble(value.InnerText.Substring(value.InnerText.IndexOf(",", 0) + 1));
                            }
                        }
                        AddLine(startX, startY, endX, endY);
                    }
                    //ARCS--------------------------------------------------------------------------------------
                    if (chunk.Name == "arc")
                    {
                        // Angles are in degrees; AddArc converts them to radians.
                        double centerX = 0;
                        double centerY = 0;
                        double radius = 0;
                        double startAngle = 0;
                        double endAngle = 0;
                        foreach (XmlNode value in chunk.ChildNodes)
                        {
                            if (value.Name == "center")
                            {
                                string[] point = value.InnerText.Split(',');
                                centerX = Convert.ToDouble(point[0]);
                                centerY = Convert.ToDouble(point[1]);
                            }
                            if(value.Name == "radius")
                            {
                                radius = Convert.ToDouble(value.InnerText);
                            }
                            if (value.Name == "startAngle")
                            {
                                startAngle = Convert.ToDouble(value.InnerText);
                            }
                            if (value.Name == "endAngle")
                            {
                                endAngle = Convert.ToDouble(value.InnerText);
                            }
                        }
                        AddArc(centerX, centerY, radius, startAngle, endAngle);
                    }
                    //Circles----------------------------------------------------------------------------------
                    if (chunk.Name == "circle")
                    {
                        double centerX = 0;
                        double centerY = 0;
                        double radius = 0;
                        foreach (XmlNode value in chunk.ChildNodes)
                        {
                            if (value.Name == "center")
                            {
                                string[] point = value.InnerText.Split(',');
                                centerX = Convert.ToDouble(point[0]);
                                centerY = Convert.ToDouble(point[1]);
                            }
                            if (value.Name == "radius")
                            {
                                radius = Convert.ToDouble(value.InnerText);
                            }
                        }
                        AddCircle(centerX, centerY, radius);
                    }
                    //PolyLines--------------------------------------------------------------------------------
                    if (chunk.Name == "polyline" || chunk.Name == "LWpolyline")
                    {
                        List<double[]> verts = new List<double[]>();
                        bool closed = false;
                        foreach (XmlNode value in chunk.ChildNodes)
                        {
                            if (value.Name == "vertex")
                            {
                                // Every comma-separated number is kept, but AddPolyLine uses only
                                // the first two.
                                double[] vertex = Array.ConvertAll(value.InnerText.Split(','), s => double.Parse(s));
                                verts.Add(vertex);
                            }
                            if (value.Name == "dimension") 
                            {
                                int dimension = Convert.ToInt32(value.InnerText);
                            }
                            if (value.Name == "closed")
                            {
                                // Convert.ToBoolean accepts only "true" or "false", in any case,
                                // and throws on other text.
                                closed = Convert.ToBoolean(value.InnerText);
                            }
                        }
                        AddPolyLine(verts, closed);
                    }
                    //Splines----------------------------------------------------------------------------------------
                    if (chunk.Name == "spline")
                    {
                        List<double[]> control_points = new List<double[]>();
                        List<double> knotsList = new();
                        int degree = 0;
                        bool closed = false;
                        foreach (XmlNode value in chunk.ChildNodes)
                        {
                            if (value.Name == "controlPoint")
                            {
                                double[] point = Array.ConvertAll(value.InnerText.Split(','), s => double.Parse(s));
                                control_points.Add(point);
                            }
                            // One knot element may hold several comma-separated values, and
                            // repeated knot elements are appended in document order.
                            if (value.Name == "knot")
                            {
                                foreach(double knot in Array.ConvertAll(value.InnerText.Split(','), s => double.Parse(s)))
                                {
                                    knotsList.Add(knot);
                                }
                            }
                            if (value.Name == "degree")
                            {
                                degree = Convert.ToInt32(value.InnerText);
                            }
                            if (value.Name == "closed")
                            {
                                closed = Convert.ToBoolean(value.InnerText);
                            }
                        }
                        AddSpline(control_points, knotsList, degree, closed);
                    }
                }
            }
        }

        /// <summary>
        /// A building block for AddPolyLine and for the "line" entity; the helper builds the event
        /// from two points.
        /// </summary>
        void AddLine(double startX, double startY, double endX, double endY)
        {
            Data dataPoint = HelperFunctions.LineBetweenTwoPoints(new Point(startX, startY), new Point(endX, endY));
            dxfEvents.Add(dataPoint);
        }
        /// <summary>
        /// DXF arcs run counterclockwise from the start angle to the end angle, so every arc is
        /// built as CCW, and the sweep is end minus start, wrapped into 0 to 360.
        /// </summary>
        void AddArc(double centerX, double centerY, double radius, double startAngle, double endAngle)
        {
            Data dataPoint = new()
            {
                Type = Data.Shape.Arc,
                PostComment = "--- Arc CCW ---",
                KerfOff = "Center",
                LeadInDir = Constants.Direction.CW,
                ArcCentX = centerX,
                ArcCentY = centerY,
                ArcAngle = endAngle - startAngle,
                ArcRad = radius,
                ArcDir = "CCW",
            };

            if (dataPoint.ArcAngle < 0)
            {
                // Wraps a sweep that crosses 0 degrees: start 350, end 10 gives -340, then 20.
                dataPoint.ArcAngle += 360;
            }

            // Marks whether the sweep is at most a half turn; a sweep of exactly 180 counts as
            // YES.
            dataPoint.ArcAngleLess = dataPoint.ArcAngle <= 180 ? "YES" : "NO";
            // Endpoint is center plus radius times cos and sin of the angle: center (0,0), radius
            // 2, start 90 gives (0,2).
            dataPoint.StartX = dataPoint.ShadowStartX = dataPoint.ArcCentX + dataPoint.ArcRad * Math.Cos(startAngle * Math.PI / 180);
            dataPoint.StartY = dataPoint.ShadowStartY = dataPoint.ArcCentY + dataPoint.ArcRad * Math.Sin(startAngle * Math.PI / 180);
            dataPoint.EndX = dataPoint.ShadowEndX = dataPoint.ArcCentX + dataPoint.ArcRad * Math.Cos(endAngle * Math.PI / 180);
            dataPoint.EndY = dataPoint.ShadowEndY = dataPoint.ArcCentY + dataPoint.ArcRad * Math.Sin(endAngle * Math.PI / 180);
            (_, _, _, Point arcMid) = ArcCalc.EPandRValues(dataPoint.ArcRad, new Point(dataPoint.ShadowStartX, dataPoint.ShadowStartY), new Point(dataPoint.ShadowEndX, dataPoint.ShadowEndY), dataPoint.ArcDir, dataPoint.ArcAngleLess);
            dataPoint.ArcMidX = arcMid.X;
            dataPoint.ArcMidY = arcMid.Y;
            // The last argument marks a clockwise arc, as FlipArc shows; false matches the CCW
            // direction set above.
            dataPoint.EventBezierPoints = ArcCalc.CalculateBezierPoints(new Point(dataPoint.ArcCentX, dataPoint.ArcCentY), new Point(dataPoint.ShadowStartX, dataPoint.ShadowStartY), new Point(dataPoint.ShadowEndX, dataPoint.ShadowEndY), dataPoint.ArcRad, dataPoint.ArcAngle, false);
            dxfEvents.Add(dataPoint);
        }
        /// <summary>
        /// A circle is cut as one closed event that starts and ends at its top point and runs
        /// clockwise.
        /// </summary>
        void AddCircle(double centerX, double centerY, double radius)
        {
            Data dataPoint = new()
            {
                Type = Data.Shape.Circ,
                PostComment = "--- Center Circ Frame ---",
                KerfOff = "Center",
                LeadInDir = Constants.Direction.CW,
                CircFrameCentX = centerX,
                CircFrameCentY = centerY,
                CircFrameDia = radius * 2,
                FrameType = Constants.FrameTypes.Center,
                CutDir = "CW"
            };
            dataPoint.EndX = dataPoint.ShadowEndX = dataPoint.ShadowStartX = dataPoint.StartX = dataPoint.CircFrameCentX;
            // Center (5,5) and radius 2 give diameter 4 and a start and end point of (5,7).
            double startY = dataPoint.CircFrameCentY + 0.5 * dataPoint.CircFrameDia; //TopCenter
            dataPoint.EndY = dataPoint.ShadowEndY = dataPoint.ShadowStartY = dataPoint.StartY = startY;
            dataPoint.EventBezierPoints = ArcCalc.CalculateBezierPoints(new Point(dataPoint.CircFrameCentX, dataPoint.CircFrameCentY), new Point(dataPoint.ShadowStartX, dataPoint.ShadowStartY), new Point(dataPoint.ShadowEndX, dataPoint.ShadowEndY), radius, 360, true);
            dxfEvents.Add(dataPoint);
        }
        /// <summary>
        /// Turns each pair of consecutive vertices into a line, and closes the loop when asked.
        /// Fewer than two vertices make no open lines; one vertex with closed set gives a
        /// zero-length line from that point to itself.
        /// </summary>
        void AddPolyLine(List<double[]> vertices, bool closed)
        {
            Point? first = null;
            Point? last = null;
            foreach (double[] point in vertices)
            {
                Point current = new(point[0], point[1]);
                // Kept only so the closing segment can return to the first vertex.
                first ??= current;
                if (last != null)
                {
                    Line line = new()
                    {
                        StartPoint = new Vector3(last.Value.X, last.Value.Y, 0),
                        EndPoint = new Vector3(current.X, current.Y, 0)
                    };
                    AddLine(last.Value.X, last.Value.Y, current.X, current.Y);
                }
                last = current;
            }
            if (last != null && closed)
            { // Adds the final line segment connecting the first and last vertices
                Line line = new()
                {
                    StartPoint = new Vector3(last.Value.X, last.Value.Y, 0),
                    EndPoint = new Vector3(first.Value.X, first.Value.Y, 0)
                };
                AddLine(last.Value.X, last.Value.Y, first.Value.X, first.Value.Y);
            }
        }
        /// <summary>
        /// Rewrites a B-spline as a chain of cubic Bézier events, each starting where the last one
        /// ended. The first control point is read at index 0, so at least one control point must
        /// exist.
        /// </summary>
        void AddSpline(List<double[]> control_points, List<double> knotsList, int degree, bool closed)
        {
            List<Point> controlPointPointList = [];
            for (int i = 0; i < control_points.Count; i++)
            {
                controlPointPointList.Add(new Point(control_points[i][0], control_points[i][1]));
            }
            BSpline bSpline = new(controlPointPointList, knotsList,degree);
            bSpline.ConvertToBezierFriendlySpline();
            Point firstpoint = bSpline.ControlPoints[0];
            Point last = firstpoint;
            // Reads the knot at the input list's last index on the rewritten spline; the duplicate
            // clean-up below runs only when that knot equals 1.
            if (bSpline.Knots[knotsList.Count - 1] == 1)
            {
                for (int i = 0; i < bSpline.ControlPoints.Count - 1;)
                {
                    try
                    {
                        // A run of four equal points is stepped over whole. When fewer than three
                        // points follow i, the index check throws, the catch swallows it, and the
                        // pair test below runs instead.
                        if (bSpline.ControlPoints[i] == bSpline.ControlPoints[i + 1] &&
                            bSpline.ControlPoints[i] == bSpline.ControlPoints[i + 2] &&
                            bSpline.ControlPoints[i] == bSpline.ControlPoints[i + 3])
                        {
                            i += 4;
                            continue;
                        }
                    }
                    catch { }
                    if (bSpline.ControlPoints[i] == bSpline.ControlPoints[i + 1])
                    {
                        // The point at i goes, even when an equal point comes earlier in the list.
                        // The extra increment then steps past the following point.
                        bSpline.ControlPoints.RemoveAt(i);
                        i++;
                    }
                    else
                    {
                        i += 1;
                    }
                }
            }
            // Takes points in threes after the current end: seven points give j = 1 and j = 4,
            // which is two curves over points 0 to 3 and 3 to 6. Points that do not fill a final
            // triple are not emitted.
            for (int j = 1; j < bSpline.ControlPoints.Count - 2; j += 3)
            {
                dxfEvents.Add(HelperFunctions.CreateBezierEvent([last, bSpline.ControlPoints[j], bSpline.ControlPoints[j + 1], bSpline.ControlPoints[j + 2]]));
                last = bSpline.ControlPoints[j + 2];
            }

            if(closed)
            {
                // Closes the shape with a straight line from the last curve's end back to the
                // first control point, read before any duplicates were removed.
                dxfEvents.Add(HelperFunctions.LineBetweenTwoPoints(last, firstpoint));
            }
        }
        /// <summary>
        /// Walks the list while inserting into it. After each insert, the next pass reaches the
        /// event that was shifted forward, and the new rapid ends at that event's start, so no
        /// second rapid is added for it.
        /// </summary>
        void AddRapids()
        {
            for (int i = 0; i < dxfEvents.Count; i++)
            {
                Data rapid = new Data
                {
                    Type = Data.Shape.Rapid,
                    PostComment = "--- Rapid ---",
                    EndX = dxfEvents[i].ShadowStartX,
                    EndY = dxfEvents[i].ShadowStartY,
                    ShadowEndX = dxfEvents[i].ShadowStartX,
                    ShadowEndY = dxfEvents[i].ShadowStartY,
                };
                // The first event, when it is one of these four kinds, always gets a rapid from
                // the origin.
                if (i == 0 && (
                    dxfEvents[i].Type == Data.Shape.Arc ||
                    dxfEvents[i].Type == Data.Shape.Line ||
                    dxfEvents[i].Type == Data.Shape.Bezier ||
                    dxfEvents[i].Type == Data.Shape.Circ
                    ))
                {
                    rapid.StartY = rapid.ShadowStartY = rapid.ShadowStartX = rapid.StartX = 0;
                    dxfEvents.Insert(i, rapid);
                    continue;
                }
                // A rapid is added only when the previous end and this start differ by more than
                // gapTolerance on either axis; it runs from that end to this start.
                if (!Geometry.RoundoffEqual(dxfEvents[i - 1].ShadowEndX, dxfEvents[i].ShadowStartX, gapTolerance) ||
                    !Geometry.RoundoffEqual(dxfEvents[i - 1].ShadowEndY, dxfEvents[i].ShadowStartY, gapTolerance))
                {
                    rapid.StartX = rapid.ShadowStartX = dxfEvents[i - 1].ShadowEndX;
                    rapid.StartY = rapid.ShadowStartY = dxfEvents[i - 1].ShadowEndY;
                    dxfEvents.Insert(i, rapid);
                }
            }
        }

        /// <summary>
        /// A cancelled dialog returns at once, before anything is copied.
        /// </summary>
        public void LoadDXFFile()
        {
            Microsoft.Win32.OpenFileDialog dialog = new()
            {
                DefaultExt = ".dxf",
                Filter = "dxf files (.dxf)|*.dxf"
            };
            bool? result = dialog.ShowDialog();
            try
            {
                if (result != true)
                    return;
                string fileName = dialog.FileName;
                string tempDir = "C:\\Plasma Intercon\\";
                Random Rand = new();
                // A random number from 0 to 999999 goes into the name, so two imports rarely use
                // the same temporary file.
                string dxf_name = "temp_dxf_" + Rand.Next(0, 1000000).ToString() + ".dxf";
                // File.Copy does not overwrite, so an existing file with the same name throws, and
                // the message box below shows the error.
                File.Copy(fileName, tempDir + dxf_name);
                dxfFileName = dxf_name;
            }
            catch (Exception e1)
            {
                MessageBox.RYOMessageBox winDialog = new(e1.Message, MessageBox.RYOMessageBoxButton.Button1);
                winDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Greedy chaining: for each event in turn, the first later event that touches its end is
        /// moved to directly after it, and the chain then continues from that event. Lines and arcs
        /// may be reversed to fit. Other shapes join only when their start matches.
        /// </summary>
        void MakeContinuousCuts()
        {
            for (int i = 0; i < dxfEvents.Count; i++)
            {
                for (int j = i + 1; j < dxfEvents.Count; j++)
                {
                    if (Geometry.PointsEqual(new Point(dxfEvents[i].ShadowEndX, dxfEvents[i].ShadowEndY), new Point(dxfEvents[j].ShadowStartX, dxfEvents[j].ShadowStartY), gapTolerance))
                    {
                        MoveItem(j, i + 1);
                        break;
                    }
                    if (dxfEvents[j].Type == Data.Shape.Arc)
                    {
                        // The arc's end meets event i's end, so the arc is reversed to run away
                        // from that shared point.
                        if (Geometry.PointsEqual(new Point(dxfEvents[i].ShadowEndX, dxfEvents[i].ShadowEndY), new Point(dxfEvents[j].ShadowEndX, dxfEvents[j].ShadowEndY), gapTolerance))
                        {
                            FlipArc(j);
                            MoveItem(j, i + 1);
                            break;
                        }
                    }
                    else if (dxfEvents[j].Type == Data.Shape.Line)
                    {
                        // Example: A runs (0,0)-(1,0) and B runs (2,0)-(1,0). B's end equals A's
                        // end, so B is flipped to (1,0)-(2,0) and placed after A.
                        if (Geometry.PointsEqual(new Point(dxfEvents[i].ShadowEndX, dxfEvents[i].ShadowEndY), new Point(dxfEvents[j].ShadowEndX, dxfEvents[j].ShadowEndY), gapTolerance))
                        {
                            FlipStartandEndAt(j);
                            // Flipping swaps only the coordinates, so the line's angle is
                            // recomputed from its new direction.
                            dxfEvents[j].Angle = Geometry.Angle(1, new Point(dxfEvents[j].ShadowStartX, dxfEvents[j].ShadowStartY), new Point(dxfEvents[j].ShadowEndX, dxfEvents[j].ShadowEndY));
                            MoveItem(j, i + 1);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Callers always pass oldIndex at or above newIndex, so removing first does not shift the
        /// insert position, and equal indices leave the order as it was.
        /// </summary>
        private void MoveItem(int oldIndex, int newIndex)
        {
            // The list receives a clone, so references to the old object no longer point at the
            // item in the list.
            Data temp = dxfEvents[oldIndex].Clone();
            dxfEvents.RemoveAt(oldIndex);
            dxfEvents.Insert(newIndex, temp);
        }
        /// <summary>
        /// Swaps the start and end of both the real and the shadow coordinates; any field derived
        /// from direction is left for the caller to update.
        /// </summary>
        void FlipStartandEndAt(int index)
        {
            double endX = dxfEvents[index].EndX;
            double endY = dxfEvents[index].EndY;
            double shadowEndX = dxfEvents[index].ShadowEndX;
            double shadowEndY = dxfEvents[index].ShadowEndY;
            double startX = dxfEvents[index].StartX;
            double startY = dxfEvents[index].StartY;
            double shadowStartX = dxfEvents[index].ShadowStartX;
            double shadowStartY = dxfEvents[index].ShadowStartY;
            dxfEvents[index].StartX = endX;
            dxfEvents[index].StartY = endY;
            dxfEvents[index].ShadowStartX = shadowEndX;
            dxfEvents[index].ShadowStartY = shadowEndY;
            dxfEvents[index].EndX = startX;
            dxfEvents[index].EndY = startY;
            dxfEvents[index].ShadowEndX = shadowStartX;
            dxfEvents[index].ShadowEndY = shadowStartY;
        }
        /// <summary>
        /// Reversing an arc keeps its center, radius and sweep but swaps its endpoints and
        /// direction. The Bézier points are rebuilt from the new direction, which is CW only when
        /// ArcDir is "CW".
        /// </summary>
        void FlipArc(int indexOfArc)
        {
            FlipStartandEndAt(indexOfArc);
            // Any value other than "CW" becomes "CW".
            if (dxfEvents[indexOfArc].ArcDir == "CW")
            {
                dxfEvents[indexOfArc].ArcDir = "CCW";
            }
            else
            {
                dxfEvents[indexOfArc].ArcDir = "CW";
            }
            dxfEvents[indexOfArc].EventBezierPoints = ArcCalc.CalculateBezierPoints(new Point(dxfEvents[indexOfArc].ArcCentX, dxfEvents[indexOfArc].ArcCentY), new Point(dxfEvents[indexOfArc].ShadowStartX, dxfEvents[indexOfArc].ShadowStartY), new Point(dxfEvents[indexOfArc].ShadowEndX, dxfEvents[indexOfArc].ShadowEndY), dxfEvents[indexOfArc].ArcRad, dxfEvents[indexOfArc].ArcAngle, dxfEvents[indexOfArc].ArcDir == "CW");
        }
        /// <summary>
        /// Changes the given list in place and returns it. A gap between one event's end and the
        /// next one's start is bridged with a line only if its length is in
        /// (gapToleranceLowerBound, gapTolerance]: with 0.01 and 1e-9, a gap of 0.005 gets a line
        /// and a gap of 0.02 does not.
        /// </summary>
        public List<Data> FillGaps(List<Data> data)
        {
            for (int i = 0; i < data.Count - 1; i++)
            {
                int next = i + 1;

                double len = Geometry.LineLength(
                    new (data[i].ShadowEndX, data[i].ShadowEndY),
                    new(data[next].ShadowStartX, data[next].ShadowStartY));
                if (len <= gapTolerance && len > gapToleranceLowerBound)
                {
                    Data line = HelperFunctions.LineBetweenTwoPoints(
                        new Point(data[i].ShadowEndX, data[i].ShadowEndY),
                        new Point(data[next].ShadowStartX, data[next].ShadowStartY));
                    // The next pass compares the new line with the old next event; their points
                    // coincide, so nothing more is inserted there. The loop re-reads Count each
                    // pass.
                    data.Insert(i + 1, line);
                }
            }
            return data;
        }

        /// <summary>
        /// Rapids split the list into groups: a leading rapid stays at the top level, and each
        /// later rapid closes the current group and follows it. [R0, A, B, R1, C] becomes [R0,
        /// Group 1 {A, B}, R1, Group 2 {C}]. An empty list returns empty.
        /// </summary>
        public static List<Data> CombineContours(List<Data> data)
        {
            List<Data> subprogramsList = [];
            int counter = 1;
            Data currentSubprogram = new()
            {
                Type = Data.Shape.Unmodifiable,
                PostComment = "--- DXF Import ---",
                GroupName = "DXF Group " + counter.ToString(),
                KerfOff = "Center",
            };
            for (int i = 0; i < data.Count; i++)
            {
                Data item = data[i];
                if (i == 0 && item.Type == Data.Shape.Rapid)
                {
                    subprogramsList.Add(item);
                }
                else if ((item.Type == Data.Shape.Rapid || i == data.Count - 1))
                {
                    // The last item always goes into the closing group, even when it is a rapid.
                    // Two rapids in a row leave an empty group, which RemoveEmptyItems drops
                    // later.
                    if (i == data.Count - 1)
                    {
                        currentSubprogram.SubEvents.Add(item);
                    }
                    // The group's start, end and cut direction are set from its sub-events only
                    // once it is complete.
                    AddData.SetSubProgramStartAndEnd(currentSubprogram);
                    currentSubprogram.CutDir = Geometry.DetermineCutDirectionOfSubEvents(currentSubprogram);
                    subprogramsList.Add(currentSubprogram);
                    counter++;
                    currentSubprogram = new()
                    {
                        Type = Data.Shape.Unmodifiable,
                        PostComment = "--- DXF Import ---",
                        GroupName = "DXF Group " + counter.ToString(),
                        KerfOff = "Center",
                    };
                    if (i != data.Count - 1)
                    {
                        subprogramsList.Add(item);
                    }
                }
                else
                {
                    currentSubprogram.SubEvents.Add(item);
                }
            }
            return subprogramsList;
        }
        /// <summary>
        /// Approximates each group as a polygon, sorts the groups by the absolute polygon area,
        /// smallest first, and rebuilds the list with a rapid before each group. Rapids in the
        /// input are dropped and replaced. Groups are renamed in the new order as the prefix
        /// followed by " Group 1", " Group 2" and so on.
        /// </summary>
        public static List<Data> OrderByInsideOutsideCuts(List<Data> inData, string prefix)
        {
            List<double> shapeAreas = new List<double>();
            List<Data> dataCopyOnlyCutsSubEvents = [];  
            for (int i = 0; i < inData.Count; i++)
            {
                if (inData[i].Type != Data.Shape.Rapid)
                {
                    dataCopyOnlyCutsSubEvents.Add(inData[i].Clone());
                }
            }
            for (int i = 0; i < dataCopyOnlyCutsSubEvents.Count; i++)
            {
                NestPath path = new NestPath();
                for (int j = 0; j < dataCopyOnlyCutsSubEvents[i].SubEvents.Count; j++)
                {
                    switch (dataCopyOnlyCutsSubEvents[i].SubEvents[j].Type)
                    {
                        // A rapid inside a group starts a new path, so only the sub-events after
                        // the last such rapid count toward the area.
                        case Data.Shape.Rapid:
                            path = new NestPath();
                            path.Add(dataCopyOnlyCutsSubEvents[i].SubEvents[j].EndX, dataCopyOnlyCutsSubEvents[i].SubEvents[j].EndY);
                            break;
                        case Data.Shape.Line:
                            if (path.GetSegments().Count == 0)
                            {
                                path.Add(dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowStartX, dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowStartY);
                            }
                            path.Add(dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowEndX, dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowEndY);
                            break;
                        case Data.Shape.Arc:
                        case Data.Shape.Circ:
                            List<Segment> segments = Nest.SplitArc(dataCopyOnlyCutsSubEvents[i].SubEvents[j]);
                            path.AddRange(segments);
                            break;
                        case Data.Shape.Rect:
                            path.Add(dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowStartX, dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowStartY);
                            int rect_offset = 2;
                            // With four corners, rect_offset runs 2 to 5 and visits corners 2, 3,
                            // 0, 1.
                            while (rect_offset < dataCopyOnlyCutsSubEvents[i].SubEvents[j].RecCorners.Length + 2)
                            {
                                path.Add(dataCopyOnlyCutsSubEvents[i].SubEvents[j].RecCorners[rect_offset % dataCopyOnlyCutsSubEvents[i].SubEvents[j].RecCorners.Length].X,
                                dataCopyOnlyCutsSubEvents[i].SubEvents[j].RecCorners[rect_offset % dataCopyOnlyCutsSubEvents[i].SubEvents[j].RecCorners.Length].Y);
                                rect_offset++;
                            }
                            path.Add(dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowEndX, dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowEndY);
                            break;
                        case Data.Shape.Bezier:
                            if (path.GetSegments().Count == 0)
                            {
                                path.Add(dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowStartX, dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowStartY);
                            }
                            // Each Bézier adds about ten sample points, t = 0.1, 0.2 and so on,
                            // chosen by degree.
                            for (double t = 0.1; t <= 1; t += 0.1)
                            {
                                Point bezier_Point = dataCopyOnlyCutsSubEvents[i].SubEvents[j].Degree == 3 ?
                                HelperFunctions.GetPointOfCubicBezierCurve(dataCopyOnlyCutsSubEvents[i].SubEvents[j].EventBezierPoints, new Point(dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowStartX, dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowStartY), t)
                                : HelperFunctions.GetPointOfQuadraticBezierCurve(dataCopyOnlyCutsSubEvents[i].SubEvents[j].EventBezierPoints, new Point(dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowStartX, dataCopyOnlyCutsSubEvents[i].SubEvents[j].ShadowStartY), t);
                                path.Add(bezier_Point.X, bezier_Point.Y);
                            }
                            break;
                        default:
                            break;
                    }
                }
                shapeAreas.Add(Math.Abs(GeometryUtil.PolygonArea(path)));
            }

            int len = shapeAreas.Count;
            // Bubble sort with a strict comparison, so groups with equal area keep their input
            // order.
            for (int i = 0; i < len - 1; i++)
            {
                for (int j = 0; j < len - i - 1; j++)
                {
                    if (shapeAreas[j] > shapeAreas[j + 1])
                    {
                        double temp_area = shapeAreas[j];
                        Data temp_data = dataCopyOnlyCutsSubEvents[j];

                        shapeAreas[j] = shapeAreas[j + 1];
                        dataCopyOnlyCutsSubEvents[j] = dataCopyOnlyCutsSubEvents[j + 1];

                        shapeAreas[j + 1] = temp_area;
                        dataCopyOnlyCutsSubEvents[j + 1] = temp_data;
                    }
                }
            }
            List<Data> ret = [];
            int groupCounter = 1;
            for (int i = 0; i < dataCopyOnlyCutsSubEvents.Count; i++)
            {
                if (dataCopyOnlyCutsSubEvents[i].Type != Data.Shape.Rapid)
                {
                    // The helper receives the output list, the group and the point (0,0), and adds
                    // a rapid ahead of the group.
                    HelperFunctions.InsertRapidBefore(ret, dataCopyOnlyCutsSubEvents[i], new(0, 0));
                    dataCopyOnlyCutsSubEvents[i].GroupName = prefix + " Group " + groupCounter.ToString();
                    ret.Add(dataCopyOnlyCutsSubEvents[i]);
                    groupCounter++;
                }
            }
            return ret;
        }
        /// <summary>
        /// Drops each empty group together with the item just before it, which is expected to be
        /// its rapid. [R1, empty G1, R2, G2] becomes [R2, G2]. The list must hold at least one
        /// item, since the final check reads its last element.
        /// </summary>
        public static List<Data> RemoveEmptyItems(List<Data> data)
        {
            List<Data> keptItems = new List<Data>();

            int i = 0;
            while (i < data.Count - 1) //no loop at the ending point
            {
                if (data[i + 1].Type == Data.Shape.Unmodifiable && data[i + 1].SubEvents.Count == 0)
                {
                    i += 2; // skip this rapid and the empty
                    continue;
                }
                keptItems.Add(data[i].Clone());
                i += 1;
            }
            // The last item is kept only if it is a group with sub-events, so a trailing rapid or
            // other event is dropped.
            if (data[data.Count - 1].Type == Data.Shape.Unmodifiable && data[data.Count - 1].SubEvents.Count != 0)
            {
                keptItems.Add(data[data.Count - 1].Clone());
            }

            return keptItems;
        }

        /// <summary>
        /// Replaces every line, arc and Bézier with two halves that meet at its midpoint. Groups
        /// are flattened by the helper and split recursively, and their sub-events are replaced
        /// with the result. Other shapes, such as circles and rapids, pass through as clones.
        /// </summary>
        public static List<Data> SplitEvents(List<Data> data)
        {
            List<Data> splitData = [];
            for (int i = 0; i < data.Count; i++)
            {
                Data split = data[i].Clone();
                if (split.SubEvents.Count > 0)
                {
                    var splitSubEvents = SplitEvents(HelperFunctions.InlineSubEvents([split]));
                    split.SubEvents = splitSubEvents;
                }
                switch (split.Type)
                {
                    case Data.Shape.Line:
                        // Line (0,0)-(4,2) splits at (2,1) into (0,0)-(2,1) and (2,1)-(4,2).
                        Point midPoint = new((split.ShadowStartX + split.ShadowEndX) / 2, (split.ShadowStartY + split.ShadowEndY) / 2);
                        Data newLine1 = split.Clone();
                        Data newLine2 = split.Clone();
                        newLine1.EndX = newLine1.ShadowEndX = newLine2.StartX = newLine2.ShadowStartX = midPoint.X;
                        newLine1.EndY = newLine1.ShadowEndY = newLine2.StartY = newLine2.ShadowStartY = midPoint.Y;
                        splitData.Add(newLine1);
                        splitData.Add(newLine2);
                        break;
                    case Data.Shape.Arc:
                        (int status1, double _, double _, Point firstHalfMid) = ArcCalc.CPandEPValues(new Point(split.ShadowStartX, split.ShadowStartY), new Point(split.ArcCentX, split.ArcCentY), new Point(split.ArcMidX, split.ArcMidY), split.ArcDir);
                        (int status2, double _, double _, Point secondHalfMid) = ArcCalc.CPandEPValues(new Point(split.ArcMidX, split.ArcMidY), new Point(split.ArcCentX, split.ArcCentY), new Point(split.ShadowEndX, split.ShadowEndY), split.ArcDir);
                        // If either half cannot be computed, the original arc is kept whole.
                        if (status1 != 0 || status2 != 0) //check if zero
                        {
                            splitData.Add(data[i]);
                            continue;
                        }
                        // Each half is built from its start, its own midpoint and its end, with
                        // the stored arc midpoint joining the two halves.
                        Data arc1 = SVG.BuildArc(new Point(split.ShadowStartX, split.ShadowStartY), firstHalfMid, new Point(split.ArcMidX, split.ArcMidY));
                        Data arc2 = SVG.BuildArc(new Point(split.ArcMidX, split.ArcMidY), secondHalfMid, new Point(split.ShadowEndX, split.ShadowEndY));
                        splitData.Add(arc1);
                        splitData.Add(arc2);
                        break;
                    case Data.Shape.Bezier:
                        // De Casteljau subdivision at t = 0.5. Cubic example: start (0,0),
                        // controls (0,4) and (4,4), end (4,0) give mids (0,2), (2,4), (4,2), then
                        // (1,3) and (3,3), then the curve point (2,3).
                        Point bezierMid1 = new Point(((split.ShadowStartX + split.EventBezierPoints[0].X) / 2), ((split.ShadowStartY + split.EventBezierPoints[0].Y) / 2));
                        Point bezierMid2 = new Point(((split.EventBezierPoints[0].X + split.EventBezierPoints[1].X) / 2), ((split.EventBezierPoints[0].Y + split.EventBezierPoints[1].Y) / 2));
                        //cubicBezier
                        if (split.Degree == 3)
                        {
                            Point bezierMid3 = new Point(((split.EventBezierPoints[1].X + split.EventBezierPoints[2].X) / 2), ((split.EventBezierPoints[1].Y + split.EventBezierPoints[2].Y) / 2));
                            Point mid1LOC = new Point((bezierMid1.X + bezierMid2.X) / 2, (bezierMid1.Y + bezierMid2.Y) / 2);
                            Point mid2LOC = new Point((bezierMid2.X + bezierMid3.X) / 2, (bezierMid2.Y + bezierMid3.Y) / 2);
                            Point middleLOC = new Point((mid1LOC.X + mid2LOC.X) / 2, (mid1LOC.Y + mid2LOC.Y) / 2);
                            Data bezier1 = HelperFunctions.CreateBezierEvent([
                                new Point(split.ShadowStartX, split.ShadowStartY),
                                    bezierMid1,
                                    mid1LOC,
                                    middleLOC
                                ]);
                            Data bezier2 = HelperFunctions.CreateBezierEvent([
                                middleLOC,
                                    mid2LOC,
                                    bezierMid3,
                                    new Point(split.ShadowEndX, split.ShadowEndY)
                                ]);
                            splitData.Add(bezier1);
                            splitData.Add(bezier2);
                        }
                        //quadraticBezier
                        else
                        {
                            // Quadratic example: start (0,0), control (2,4), end (4,0) give (1,2)
                            // and (3,2), then the curve point (2,2), where the two halves meet.
                            Point bezierMid3 = new Point(((split.ShadowStartX + split.EventBezierPoints[0].X) / 2), ((split.ShadowStartY + split.EventBezierPoints[0].Y) / 2));
                            Point bezierMid4 = new Point(((split.EventBezierPoints[0].X + split.EventBezierPoints[1].X) / 2), ((split.EventBezierPoints[0].Y + split.EventBezierPoints[1].Y) / 2));
                            Point middleLOC = new Point((bezierMid3.X + bezierMid4.X) / 2, (bezierMid3.Y + bezierMid4.Y) / 2);
                            Data bezier1 = HelperFunctions.CreateBezierEvent([new Point(split.ShadowStartX, split.ShadowStartY), bezierMid3, middleLOC]);
                            Data bezier2 = HelperFunctions.CreateBezierEvent([middleLOC, bezierMid4, new Point(split.ShadowEndX, split.ShadowEndY)]);
                            splitData.Add(bezier1);
                            splitData.Add(bezier2);
                        }
                        break;
                    default:
                        splitData.Add(split);
                        break;
                }
            }
            return splitData;
        }
    }
}
