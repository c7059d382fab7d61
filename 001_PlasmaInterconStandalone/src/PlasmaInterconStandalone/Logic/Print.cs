using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Builds the printout of a job as a FlowDocument: a title, then the event list in the simple
    /// form (one line for each event) or the detailed form (each event with its values), and the
    /// graph as an image on a page of its own. Numbers are written with the decimal accuracy
    /// given, and rapids and lines show their rotary position when the machine has a rotary
    /// axis; the sub-events of collapsed groups, repeats and other holders are listed indented
    /// under them. The placeholder row of an insert in progress is not printed.
    /// </summary>
    public class Print
    {
        private readonly List<Data> data;
        private readonly bool rotaryAxis;
        private readonly int decimalAccuracy;
        private readonly FlowDocument document;
        private readonly List<string> simpleLines = new List<string>();

        /// <summary>
        /// Takes the events to print, whether the machine has a rotary axis, and the number of
        /// decimal places of the printed values.
        /// </summary>
        public Print(List<Data> data, bool rotaryAxis, int decimalAccuracy)
        {
            this.data = data ?? new List<Data>();
            this.rotaryAxis = rotaryAxis;
            this.decimalAccuracy = Math.Max(0, decimalAccuracy);
            document = new FlowDocument
            {
                PagePadding = new Thickness(48),
                ColumnWidth = double.PositiveInfinity
            };
        }

        /// <summary>
        /// The font of the whole printout.
        /// </summary>
        public void SetFontFamily(FontFamily fontFamily)
        {
            if (fontFamily != null)
            {
                document.FontFamily = fontFamily;
            }
        }

        /// <summary>
        /// The font size of the whole printout; the title is a quarter larger.
        /// </summary>
        public void SetFontSize(double size)
        {
            if (size > 0)
            {
                document.FontSize = size;
            }
        }

        /// <summary>
        /// Adds the title and every event with its values straight to the document.
        /// </summary>
        public void ParseDataDetailed()
        {
            AddTitle();
            AddDetailed(data, 0);
        }

        /// <summary>
        /// Makes one line for each event; AddDataToFlowDocument then puts them in the document.
        /// </summary>
        public void ParseDataSimple()
        {
            simpleLines.Clear();
            AddSimple(data, 0);
        }

        /// <summary>
        /// Adds the title and the lines made by ParseDataSimple to the document.
        /// </summary>
        public void AddDataToFlowDocument()
        {
            AddTitle();
            Paragraph paragraph = new Paragraph();
            for (int i = 0; i < simpleLines.Count; i++)
            {
                if (i > 0)
                {
                    paragraph.Inlines.Add(new LineBreak());
                }
                paragraph.Inlines.Add(new Run(simpleLines[i]));
            }
            document.Blocks.Add(paragraph);
        }

        /// <summary>
        /// Adds the image, scaled to the page width, on a new page when something is already in
        /// the document.
        /// </summary>
        public void AddImageToFlowDocument(Image image)
        {
            if (image == null)
            {
                return;
            }
            image.Stretch = Stretch.Uniform;
            image.MaxWidth = 700;
            image.MaxHeight = 950;
            BlockUIContainer container = new BlockUIContainer(image)
            {
                BreakPageBefore = document.Blocks.Count > 0
            };
            document.Blocks.Add(container);
        }

        /// <summary>
        /// The document built so far, ready for a PrintDialog.
        /// </summary>
        public FlowDocument GetFlowDocument()
        {
            return document;
        }

        private void AddTitle()
        {
            Data head = data.Find(item => item.Type == Data.Shape.Header);
            Paragraph title = new Paragraph { FontWeight = FontWeights.Bold, FontSize = document.FontSize * 1.25 };
            title.Inlines.Add(new Run("Plasma Intercon Job"));
            if (head != null)
            {
                if (!string.IsNullOrEmpty(head.JobName))
                {
                    title.Inlines.Add(new Run(": " + head.JobName));
                }
                if (!string.IsNullOrEmpty(head.FileName))
                {
                    title.Inlines.Add(new Run(" (" + head.FileName + ")"));
                }
            }
            document.Blocks.Add(title);
        }

        private void AddSimple(List<Data> events, int level)
        {
            if (events == null)
            {
                return;
            }
            foreach (Data item in events)
            {
                if (item.Type == Data.Shape.Placeholder)
                {
                    continue;
                }
                simpleLines.Add(new string(' ', level * 4) + item.EventNumber.ToString(CultureInfo.InvariantCulture).PadLeft(4) + "  " + Describe(item));
                AddSimple(item.SubEvents, level + 1);
            }
        }

        private void AddDetailed(List<Data> events, int level)
        {
            if (events == null)
            {
                return;
            }
            foreach (Data item in events)
            {
                if (item.Type == Data.Shape.Placeholder)
                {
                    continue;
                }
                Paragraph heading = new Paragraph(new Run(item.EventNumber.ToString(CultureInfo.InvariantCulture) + "  " + Describe(item)))
                {
                    FontWeight = FontWeights.Bold,
                    Margin = new Thickness(level * 24, 8, 0, 0)
                };
                document.Blocks.Add(heading);

                List<string> details = Details(item);
                if (details.Count > 0)
                {
                    Paragraph paragraph = new Paragraph { Margin = new Thickness(level * 24 + 24, 0, 0, 0) };
                    for (int i = 0; i < details.Count; i++)
                    {
                        if (i > 0)
                        {
                            paragraph.Inlines.Add(new LineBreak());
                        }
                        paragraph.Inlines.Add(new Run(details[i]));
                    }
                    document.Blocks.Add(paragraph);
                }
                AddDetailed(item.SubEvents, level + 1);
            }
        }

        /// <summary>
        /// The one-line description of an event: its kind and its main values.
        /// </summary>
        private string Describe(Data item)
        {
            string text;
            switch (item.Type)
            {
                case Data.Shape.Header:
                    text = "Program Head  " + item.JobName;
                    break;
                case Data.Shape.Rapid:
                    text = "Rapid  " + XY(item.EndX, item.EndY) + Rotary(item);
                    break;
                case Data.Shape.Line:
                    text = "Line  " + XY(item.EndX, item.EndY) + Rotary(item);
                    break;
                case Data.Shape.Arc:
                    text = "Arc " + item.ArcDir + "  " + XY(item.EndX, item.EndY) + "  Center " + XY(item.ArcCentX, item.ArcCentY) + "  R" + Number(item.ArcRad);
                    break;
                case Data.Shape.Circ:
                    text = "Circle Frame  Center " + XY(item.CircFrameCentX, item.CircFrameCentY) + "  Dia " + Number(item.CircFrameDia);
                    break;
                case Data.Shape.Rect:
                    text = "Rectangle Frame  Center " + XY(item.RectFrameCentX, item.RectFrameCentY) + "  " + Number(item.RectFrameLength) + " x " + Number(item.RectFrameWidth);
                    break;
                case Data.Shape.Bezier:
                    text = "Bezier  " + XY(item.EndX, item.EndY);
                    break;
                case Data.Shape.Group:
                    text = "Group  " + item.GroupName;
                    break;
                case Data.Shape.GroupEnd:
                    text = "Group End";
                    break;
                case Data.Shape.Repeat:
                    text = "Repeat";
                    break;
                case Data.Shape.Rotate:
                    text = "Rotate";
                    break;
                case Data.Shape.Mirror:
                    text = "Mirror";
                    break;
                case Data.Shape.Nest:
                    text = "Nest  Sheet " + Number(item.SheetLength) + " x " + Number(item.SheetWidth);
                    break;
                case Data.Shape.Unmodifiable:
                    text = "Unmodifiable";
                    break;
                case Data.Shape.EndProg:
                    text = "End of Program";
                    break;
                default:
                    text = item.Type.ToString();
                    break;
            }
            if (item.SkipEvent)
            {
                text += "  (skipped)";
            }
            return text.TrimEnd();
        }

        /// <summary>
        /// The values of an event beyond its one-line description, one line each.
        /// </summary>
        private List<string> Details(Data item)
        {
            List<string> details = new List<string>();
            switch (item.Type)
            {
                case Data.Shape.Header:
                    details.Add("File: " + item.FileName);
                    details.Add("Start: " + XY(item.StartX, item.StartY));
                    break;
                case Data.Shape.Rapid:
                    details.Add("Start: " + XY(item.StartX, item.StartY));
                    details.Add("End: " + XY(item.EndX, item.EndY));
                    break;
                case Data.Shape.Line:
                case Data.Shape.Arc:
                case Data.Shape.Bezier:
                    details.Add("Start: " + XY(item.StartX, item.StartY));
                    details.Add("End: " + XY(item.EndX, item.EndY));
                    if (item.Type == Data.Shape.Line)
                    {
                        details.Add("Length: " + Number(item.Length) + "  Angle: " + Number(item.Angle));
                    }
                    else if (item.Type == Data.Shape.Arc)
                    {
                        details.Add("Center: " + XY(item.ArcCentX, item.ArcCentY) + "  Radius: " + Number(item.ArcRad) + "  Direction: " + item.ArcDir);
                    }
                    else
                    {
                        details.Add("Points: " + (item.EventBezierPoints?.Count ?? 0) + "  Degree: " + item.Degree);
                    }
                    AddCutDetails(item, details);
                    break;
                case Data.Shape.Circ:
                    details.Add("Center: " + XY(item.CircFrameCentX, item.CircFrameCentY) + "  Diameter: " + Number(item.CircFrameDia));
                    details.Add("Frame: " + item.FrameType + "  Cut direction: " + item.CutDir);
                    AddCutDetails(item, details);
                    break;
                case Data.Shape.Rect:
                    details.Add("Center: " + XY(item.RectFrameCentX, item.RectFrameCentY) + "  Position: " + item.RectFramePosType);
                    details.Add("Length: " + Number(item.RectFrameLength) + "  Width: " + Number(item.RectFrameWidth) + "  Corner radius: " + Number(item.RectFrameCornRad));
                    details.Add("Frame: " + item.FrameType + "  Cut direction: " + item.CutDir);
                    AddCutDetails(item, details);
                    break;
                case Data.Shape.Group:
                    details.Add("Applies to: " + item.GroupApplication + "  Collapsed: " + (item.Collapsed ? "Yes" : "No"));
                    break;
                case Data.Shape.Nest:
                    details.Add("Sheet: " + Number(item.SheetLength) + " x " + Number(item.SheetWidth) + "  Spacing: " + Number(item.NestSpacing));
                    break;
                case Data.Shape.EndProg:
                    if (!string.IsNullOrEmpty(item.PostComment))
                    {
                        details.Add("Comment: " + item.PostComment);
                    }
                    break;
            }
            return details;
        }

        private void AddCutDetails(Data item, List<string> details)
        {
            if (item.LeadInType != Constants.LeadType.None)
            {
                details.Add("Lead in: " + item.LeadInType + " " + item.LeadInDir + "  " + Number(item.LeadInLengthOrRadius));
            }
            if (item.LeadOutLengthOrRadius != 0)
            {
                details.Add("Lead out: " + item.LeadOutDir + "  " + Number(item.LeadOutLengthOrRadius));
            }
            details.Add("Kerf: " + item.KerfOff + "  Feedrate override: " + Number(item.FeedrateOverridePercentage) + "%");
        }

        /// <summary>
        /// The rotary axis position of a rapid or a line, printed only on a machine with a rotary
        /// axis.
        /// </summary>
        private string Rotary(Data item)
        {
            return rotaryAxis ? "  Rotary " + Number(item.RotDecDegrees) + " deg" : "";
        }

        private string XY(double x, double y)
        {
            return "X" + Number(x) + " Y" + Number(y);
        }

        private string Number(double value)
        {
            return value.ToString("F" + decimalAccuracy, CultureInfo.InvariantCulture);
        }
    }
}
