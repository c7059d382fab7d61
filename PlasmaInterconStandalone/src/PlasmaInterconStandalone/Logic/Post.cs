using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Turns a job into a G-code program for the control and writes it to
    /// <c>ncFiles\&lt;job&gt;.cnc</c> in the control's folder, where the post loads it from. The
    /// program is built when the post is made and written by <see cref="WriteToFile"/>.
    /// </summary>
    public class Post
    {
        /// <summary>
        /// The control's folder; the post loads the program from its ncFiles folder.
        /// </summary>
        public const string CncFolder = @"C:\cncm";

        private readonly List<string> program = new List<string>();
        private readonly string path;
        private readonly int accuracy;
        private readonly bool modalLinear;
        private readonly bool modalArc;
        private readonly bool rotary;
        private readonly string rotaryLetter;
        private readonly bool comments;

        private Point? position;
        private string lastMotion = "";
        private string lastRotary = "";
        private bool torchOn;
        private double feedratePercentage = 100;

        /// <summary>
        /// An empty post that writes nothing.
        /// </summary>
        public Post()
        {
        }

        /// <summary>
        /// Builds the program: units and absolute positioning, then every event that is not
        /// skipped in cutting order with sub-programs expanded, then the end of program.
        /// </summary>
        /// <param name="data">The job, normally <see cref="CutterComp.OffsetData"/>; its first event's file name names the program.</param>
        /// <param name="context">The settings: units, decimal places, modal codes, rotary axis, comments.</param>
        /// <param name="lastFile">The job's file path; names the program when the first event has no file name.</param>
        public Post(List<Data> data, MainViewModel context, string lastFile)
        {
            accuracy = Math.Max(0, Math.Min(15, context.DecimalAccuracy));
            modalLinear = context.ModalLinear == "Yes";
            modalArc = context.ModalArc == "Yes";
            rotary = context.RotaryAxis == "Yes";
            rotaryLetter = context.RotaryAxisLetter;
            comments = context.CommentGen == "Enabled";

            // The job is named as the caller names the file it loads: the first event's file name
            // without its four-character extension.
            string fileName = data.Count > 0 ? data[0].FileName : "";
            string job = fileName.Length >= 4 ? fileName.Substring(0, fileName.Length - 4) : Path.GetFileNameWithoutExtension(lastFile ?? "");
            path = Path.Combine(CncFolder, "ncFiles", job + ".cnc");

            program.Add((context.MachineUnits ?? "").StartsWith("Inch", StringComparison.OrdinalIgnoreCase) ? "G20" : "G21");
            program.Add("G90");
            foreach (Data e in CutterComp.Flatten(data, context.SVGBezierCurveTolerance))
            {
                WriteEvent(e);
            }
            TorchOff();
            program.Add("M30");
        }

        /// <summary>
        /// Writes the program to its file, creating the ncFiles folder if it is missing. An empty
        /// post writes nothing.
        /// </summary>
        public void WriteToFile()
        {
            if (path == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, program);
        }

        private void WriteEvent(Data e)
        {
            if (comments && !string.IsNullOrWhiteSpace(e.PostComment))
            {
                // Flattening joins a container's comment to its first event's with "\n;".
                foreach (string line in e.PostComment.Split('\n'))
                {
                    string text = line.Trim().TrimStart(';').Trim().Replace('(', '[').Replace(')', ']');
                    if (text.Length > 0)
                    {
                        program.Add("(" + text + ")");
                    }
                }
            }

            switch (e.Type)
            {
                case Data.Shape.Rapid:
                    TorchOff();
                    Move("G0", CutterComp.End(e), e.RotDecDegrees);
                    break;
                case Data.Shape.Line:
                case Data.Shape.Arc:
                case Data.Shape.Circ:
                case Data.Shape.Rect:
                    if (CutterComp.IsMarking(e))
                    {
                        Mark(e);
                    }
                    else
                    {
                        Cut(e);
                    }
                    break;
            }
        }

        /// <summary>
        /// A cut: the torch comes down at the lead-in start (after a rapid there if the torch is
        /// elsewhere), then lead-in, the cut itself, the connecting radius and the lead-out.
        /// </summary>
        private void Cut(Data e)
        {
            Point entry = CutterComp.Entry(e);
            if (!Same(position, entry))
            {
                TorchOff();
                Move("G0", entry, null);
            }
            if (e.FeedrateOverridePercentage != feedratePercentage)
            {
                feedratePercentage = e.FeedrateOverridePercentage;
                program.Add("M220 S" + feedratePercentage.ToString(CultureInfo.InvariantCulture));
            }
            TorchOn();

            if (CutterComp.HasLeadIn(e))
            {
                Curve(e.LeadInType == Constants.LeadType.Arc, e.LeadInArcBezierPoints, CutterComp.Start(e));
            }
            switch (e.Type)
            {
                case Data.Shape.Line:
                    Move("G1", CutterComp.End(e), e.RotDecDegrees);
                    break;
                case Data.Shape.Arc:
                    ArcMove(new Point(e.ArcCentX, e.ArcCentY), e.ArcDir == "CW", CutterComp.End(e));
                    break;
                case Data.Shape.Circ:
                    ArcMove(new Point(e.CircFrameCentX, e.CircFrameCentY), e.CutDir == "CW", CutterComp.End(e));
                    break;
                case Data.Shape.Rect:
                    Rectangle(e);
                    break;
            }
            if (CutterComp.HasConnRad(e))
            {
                Curve(true, e.ConnRadBezierPoints, e.ConnRadEnd);
            }
            if (CutterComp.HasLeadOut(e))
            {
                Curve(e.LeadInType == Constants.LeadType.Arc, e.LeadOutArcBezierPoints, e.LeadOutEnd);
            }
        }

        /// <summary>
        /// A rectangle frame from its start: each side up to the next corner, round a rounded
        /// corner by its arc, and back along the first side to the end. Clockwise cuts take the
        /// corners 2, 3, 0, 1 and others 1, 0, 3, 2, as the drawing does.
        /// </summary>
        private void Rectangle(Data e)
        {
            bool clockwise = e.CutDir == "CW";
            int[] order = clockwise ? new[] { 2, 3, 0, 1 } : new[] { 1, 0, 3, 2 };
            foreach (int i in order)
            {
                if (e.RectFrameCornRad > 0)
                {
                    Move("G1", e.ShadowRecCornersStart[i], null);
                    ArcMove(e.ShadowRecCornersCent[i], clockwise, e.ShadowRecCornersEnd[i]);
                }
                else
                {
                    Move("G1", e.RecCorners[i], null);
                }
            }
            Move("G1", CutterComp.End(e), null);
        }

        /// <summary>
        /// A marking frame is only marked: the torch fires once at a circle's centre, or at each
        /// corner of a rectangle.
        /// </summary>
        private void Mark(Data e)
        {
            Point[] marks = e.Type == Data.Shape.Circ ? new[] { new Point(e.CircFrameCentX, e.CircFrameCentY) } : e.RecCorners;
            foreach (Point mark in marks)
            {
                TorchOff();
                Move("G0", mark, null);
                TorchOn();
            }
            TorchOff();
        }

        /// <summary>
        /// A lead or connecting radius from the current position to <paramref name="end"/>: an arc
        /// through its Bezier points when it is one, a line otherwise.
        /// </summary>
        private void Curve(bool arc, List<Point> bezierPoints, Point end)
        {
            if (arc && bezierPoints.Count > 0 && position.HasValue
                && CutterComp.ArcThrough(position.Value, bezierPoints[0], end, out Point centre, out bool clockwise))
            {
                ArcMove(centre, clockwise, end);
            }
            else
            {
                Move("G1", end, null);
            }
        }

        /// <summary>
        /// A G0 or G1 move, left out when it goes nowhere. The G1 word is left out on a repeated
        /// line when modal lines are on; when the rotary axis is on, the rotary word follows
        /// whenever its value changes.
        /// </summary>
        private void Move(string code, Point to, double? rotaryValue)
        {
            string axes = "X" + Number(to.X) + " Y" + Number(to.Y);
            string fourth = rotary && rotaryValue.HasValue ? " " + rotaryLetter + Number(rotaryValue.Value) : "";
            if (fourth == lastRotary)
            {
                fourth = "";
            }
            if (Same(position, to) && fourth.Length == 0)
            {
                return;
            }
            bool omit = code == lastMotion && code == "G1" && modalLinear;
            program.Add((omit ? "" : code + " ") + axes + fourth);
            lastMotion = code;
            position = to;
            if (fourth.Length > 0)
            {
                lastRotary = fourth;
            }
        }

        /// <summary>
        /// A G2 (clockwise) or G3 arc to <paramref name="end"/> with its centre given from the
        /// current position by I and J; ending where it starts makes a full circle. The word is
        /// left out on a repeated arc of the same direction when modal arcs are on.
        /// </summary>
        private void ArcMove(Point centre, bool clockwise, Point end)
        {
            Point start = position ?? end;
            string i = Number(centre.X - start.X);
            string j = Number(centre.Y - start.Y);
            if (i == Number(0) && j == Number(0))
            {
                Move("G1", end, null);
                return;
            }
            string code = clockwise ? "G2" : "G3";
            bool omit = code == lastMotion && modalArc;
            program.Add((omit ? "" : code + " ") + "X" + Number(end.X) + " Y" + Number(end.Y) + " I" + i + " J" + j);
            lastMotion = code;
            position = end;
        }

        private void TorchOn()
        {
            if (!torchOn)
            {
                program.Add("M3");
                torchOn = true;
            }
        }

        private void TorchOff()
        {
            if (torchOn)
            {
                program.Add("M5");
                torchOn = false;
            }
        }

        /// <summary>
        /// Whether two points are written the same.
        /// </summary>
        private bool Same(Point? a, Point b)
        {
            return a.HasValue && Number(a.Value.X) == Number(b.X) && Number(a.Value.Y) == Number(b.Y);
        }

        /// <summary>
        /// A value with the decimal places set up, never as minus zero.
        /// </summary>
        private string Number(double value)
        {
            double rounded = Math.Round(value, accuracy, MidpointRounding.AwayFromZero);
            if (rounded == 0)
            {
                rounded = 0;
            }
            return rounded.ToString("F" + accuracy, CultureInfo.InvariantCulture);
        }
    }
}
