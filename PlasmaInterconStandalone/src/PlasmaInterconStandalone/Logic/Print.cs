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
    /// Builds the printout of a job as a FlowDocument: a title, then the event list as a table with
    /// one row for each event, in the simple form (number, event, X and Y) or the detailed form
    /// (with a column of the event's other values), and the graph as an image on a page of its
    /// own. Numbers are written with the decimal accuracy given, and a rotary column holds the
    /// rotary position of rapids and lines when the machine has a rotary axis; the sub-events of
    /// collapsed groups, repeats and other holders are listed indented under them. The
    /// placeholder row of an insert in progress is not printed.
    /// </summary>
    public class Print
    {
        private readonly List<Data> data;
        private readonly bool rotaryAxis;
        private readonly int decimalAccuracy;
        private readonly FlowDocument document;
        private readonly List<string[]> simpleRows = new List<string[]>();

        /// <summary>
        /// Takes the events to print, whether the machine has a rotary axis, and the number of
        /// decimal places of the printed values.
        /// </summary>
        public Print(List<Data> data, bool rotaryAxis, int decimalAccuracy)
        {
            this.data = data;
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
            document.FontFamily = fontFamily;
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
        /// Adds the title and the table of every event with its values straight to the document.
        /// </summary>
        public void ParseDataDetailed()
        {
            AddTitle();
            Table table = NewTable(true);
            foreach ((Data item, int level) in Walk(data, 0))
            {
                List<string> cells = Cells(item, level);
                cells.Add(string.Join("\n", Details(item)));
                table.RowGroups[1].Rows.Add(NewRow(cells.ToArray()));
            }
            document.Blocks.Add(table);
        }

        /// <summary>
        /// Makes one row for each event; AddDataToFlowDocument then puts them in the document.
        /// </summary>
        public void ParseDataSimple()
        {
            simpleRows.Clear();
            foreach ((Data item, int level) in Walk(data, 0))
            {
                simpleRows.Add(Cells(item, level).ToArray());
            }
        }

        /// <summary>
        /// Adds the title and the table of the rows made by ParseDataSimple to the document.
        /// </summary>
        public void AddDataToFlowDocument()
        {
            AddTitle();
            Table table = NewTable(false);
            foreach (string[] cells in simpleRows)
            {
                table.RowGroups[1].Rows.Add(NewRow(cells));
            }
            document.Blocks.Add(table);
        }

        /// <summary>
        /// Adds the image, scaled to the page width, on a new page when something is already in
        /// the document.
        /// </summary>
        public void AddImageToFlowDocument(Image image)
        {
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

        /// <summary>
        /// A table with the columns No., Event, X, Y, Rotary when the machine has a rotary axis
        /// and, in the detailed form, Details; its first row group holds the column headings and
        /// its second the events.
        /// </summary>
        private Table NewTable(bool detailed)
        {
            Table table = new Table { CellSpacing = 0 };
            List<string> headings = new List<string> { "No.", "Event", "X", "Y" };
            List<double> widths = new List<double> { 60, 220, 90, 90 };
            if (rotaryAxis)
            {
                headings.Add("Rotary");
                widths.Add(80);
            }
            foreach (double width in widths)
            {
                table.Columns.Add(new TableColumn { Width = new GridLength(width) });
            }
            if (detailed)
            {
                headings.Add("Details");
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
            }
            table.RowGroups.Add(new TableRowGroup());
            table.RowGroups.Add(new TableRowGroup());
            TableRow headingRow = NewRow(headings.ToArray());
            headingRow.FontWeight = FontWeights.Bold;
            table.RowGroups[0].Rows.Add(headingRow);
            return table;
        }

        /// <summary>
        /// A table row of the cells given; a cell of several lines (the details) has them
        /// separated by line breaks.
        /// </summary>
        private static TableRow NewRow(string[] cells)
        {
            TableRow row = new TableRow();
            for (int i = 0; i < cells.Length; i++)
            {
                Paragraph paragraph = new Paragraph { Margin = new Thickness(0, 0, 6, 2) };
                string[] lines = cells[i].Split('\n');
                for (int j = 0; j < lines.Length; j++)
                {
                    if (j > 0)
                    {
                        paragraph.Inlines.Add(new LineBreak());
                    }
                    paragraph.Inlines.Add(new Run(lines[j]));
                }
                row.Cells.Add(new TableCell(paragraph));
            }
            return row;
        }

        /// <summary>
        /// The events to print, each with its depth among sub-events: every event in list order,
        /// followed by its own sub-events; the placeholder row is left out.
        /// </summary>
        private static IEnumerable<(Data Item, int Level)> Walk(List<Data> events, int level)
        {
            foreach (Data item in events)
            {
                if (item.Type == Data.Shape.Placeholder)
                {
                    continue;
                }
                yield return (item, level);
                foreach ((Data Item, int Level) sub in Walk(item.SubEvents, level + 1))
                {
                    yield return sub;
                }
            }
        }

        /// <summary>
        /// The cells of an event's row: its number (indented by its depth among sub-events), its
        /// kind with its main values, the X and Y of its end point or centre, and its rotary
        /// position when the machine has a rotary axis.
        /// </summary>
        private List<string> Cells(Data item, int level)
        {
            string x = "";
            string y = "";
            string rotary = "";
            string text;
            switch (item.Type)
            {
                case Data.Shape.Header:
                    text = "Program Head  " + item.JobName;
                    break;
                case Data.Shape.Rapid:
                case Data.Shape.Line:
                    text = item.Type == Data.Shape.Rapid ? "Rapid" : "Line";
                    x = Number(item.EndX);
                    y = Number(item.EndY);
                    rotary = Number(item.RotDecDegrees);
                    break;
                case Data.Shape.Arc:
                    text = "Arc " + item.ArcDir + "  Center " + XY(item.ArcCentX, item.ArcCentY) + "  R" + Number(item.ArcRad);
                    x = Number(item.EndX);
                    y = Number(item.EndY);
                    break;
                case Data.Shape.Circ:
                    text = "Circle Frame  Dia " + Number(item.CircFrameDia);
                    x = Number(item.CircFrameCentX);
                    y = Number(item.CircFrameCentY);
                    break;
                case Data.Shape.Rect:
                    text = "Rectangle Frame  " + Number(item.RectFrameLength) + " x " + Number(item.RectFrameWidth);
                    x = Number(item.RectFrameCentX);
                    y = Number(item.RectFrameCentY);
                    break;
                case Data.Shape.Bezier:
                    text = "Bezier";
                    x = Number(item.EndX);
                    y = Number(item.EndY);
                    break;
                case Data.Shape.Group:
                    text = "Group  " + item.GroupName;
                    break;
                case Data.Shape.GroupEnd:
                    text = "Group End";
                    break;
                case Data.Shape.Nest:
                    text = "Nest  Sheet " + Number(item.SheetLength) + " x " + Number(item.SheetWidth);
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
            List<string> cells = new List<string> { new string(' ', level * 2) + item.EventNumber.ToString(CultureInfo.InvariantCulture), text.TrimEnd(), x, y };
            if (rotaryAxis)
            {
                cells.Add(rotary);
            }
            return cells;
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
