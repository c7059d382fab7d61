using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using PlasmaInterconStandalone.ViewModel;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Writes a job to the program's own binary .icp file and reads it back. The file starts with
    /// a signature, then the number of top-level events, then each event with every value of Data
    /// in a fixed order; an event's sub-events follow it in the same way, so groups, repeats,
    /// nests and frames keep everything they hold. Strings, lists and arrays carry a marker for
    /// null, so a value comes back exactly as it was written. The list colours of the events and
    /// the placeholder row of an insert in progress are not written.
    /// </summary>
    public static class LoadSave
    {
        /// <summary>
        /// The first thing in every .icp file; a file without it is not one of this program's jobs.
        /// </summary>
        private const string Signature = "PlasmaInterconICP";

        /// <summary>
        /// Writes the job's events, with everything they hold, through the writer. The writer is
        /// flushed but left open: the caller owns the stream it writes to.
        /// </summary>
        public static void BuildICP(BinaryWriter writer, List<Data> data)
        {
            writer.Write(Signature);
            WriteDataList(writer, data);
            writer.Flush();
        }

        /// <summary>
        /// Reads a job written by BuildICP and closes the stream. fileName is the file name stored
        /// in the program head, or the stream's own file name when none is stored. currEvent is
        /// the number of the last top-level event (one more than its index), so the caller, which
        /// subtracts one, makes the end of program current and new events go in before it. The
        /// list colours are not taken from the file: every event is given the unselected colours
        /// of the current settings, as a newly stored event is. A file that is not an .icp job, or
        /// that ends early, throws InvalidDataException or EndOfStreamException to the caller.
        /// </summary>
        public static List<Data> LoadICP(FileStream source, out string fileName, out int currEvent)
        {
            List<Data> data;
            // Disposing the reader closes the file, so it is not left locked for the next save.
            using (BinaryReader reader = new BinaryReader(source))
            {
                string signature;
                try
                {
                    signature = reader.ReadString();
                }
                catch (Exception e) when (e is EndOfStreamException || e is IOException || e is FormatException)
                {
                    throw new InvalidDataException("The file is not a Plasma Intercon job.", e);
                }
                if (signature != Signature)
                {
                    throw new InvalidDataException("The file is not a Plasma Intercon job.");
                }
                data = ReadDataList(reader);
            }

            MainViewModel context = MainWindow.mainWindow?.context;
            if (context != null)
            {
                ApplyListColors(data, context.centroidWhiteColor, context.centroidBlueColor);
            }

            fileName = string.IsNullOrEmpty(data[0].FileName) ? Path.GetFileName(source.Name) : data[0].FileName;
            currEvent = data.Count;
            return data;
        }

        #region Writing

        /// <summary>
        /// Writes a list of events. The placeholder row, which stands in the list only while an
        /// event is being inserted (a save with Ctrl+S can come then), is not part of the job and
        /// is left out.
        /// </summary>
        private static void WriteDataList(BinaryWriter writer, List<Data> list)
        {
            if (list == null)
            {
                writer.Write(-1);
                return;
            }
            List<Data> events = list.FindAll(item => item.Type != Data.Shape.Placeholder);
            writer.Write(events.Count);
            foreach (Data item in events)
            {
                WriteData(writer, item);
            }
        }

        private static void WriteData(BinaryWriter writer, Data d)
        {
            writer.Write((int)d.Type);
            writer.Write((int)d.ParentType);
            writer.Write(d.UID);
            writer.Write(d.EventNumber);
            writer.Write(d.GroupNumber);
            writer.Write(d.MaxGroupNumber);
            WriteString(writer, d.GroupName);
            writer.Write((int)d.GroupApplication);
            writer.Write(d.Collapsed);
            WriteDataList(writer, d.SubEvents);
            writer.Write(d.SkipEvent);
            WriteIntList(writer, d.SkipEventList);
            writer.Write(d.StartEvent);
            writer.Write(d.EndEvent);
            writer.Write(d.StartUID);
            writer.Write(d.EndUID);

            writer.Write(d.StartX);
            writer.Write(d.StartY);
            writer.Write(d.EndX);
            writer.Write(d.EndY);
            writer.Write(d.ShadowStartX);
            writer.Write(d.ShadowStartY);
            writer.Write(d.ShadowEndX);
            writer.Write(d.ShadowEndY);
            writer.Write(d.Angle);
            writer.Write(d.Length);
            writer.Write(d.RotDecDegrees);

            writer.Write((int)d.LeadInType);
            writer.Write((int)d.LeadInDir);
            WriteString(writer, d.LeadOutDir);
            writer.Write(d.LeadInLengthOrRadius);
            writer.Write(d.LeadOutLengthOrRadius);
            WritePoint(writer, d.LeadInStart);
            WritePoint(writer, d.LeadOutEnd);
            WritePointList(writer, d.LeadInArcBezierPoints);
            WritePointList(writer, d.LeadOutArcBezierPoints);
            writer.Write(d.ConnRad);
            WritePoint(writer, d.ConnRadEnd);
            WritePointList(writer, d.ConnRadBezierPoints);
            WritePointList(writer, d.EventBezierPoints);
            writer.Write(d.Degree);

            writer.Write(d.ArcCentX);
            writer.Write(d.ArcCentY);
            writer.Write(d.ArcRad);
            writer.Write(d.ArcAngle);
            WriteString(writer, d.ArcAngleLess);
            writer.Write(d.ArcMidX);
            writer.Write(d.ArcMidY);
            WriteString(writer, d.ArcDir);

            writer.Write(d.CircFrameCentX);
            writer.Write(d.CircFrameCentY);
            writer.Write(d.CircFrameDia);
            writer.Write(d.RectFrameCentX);
            writer.Write(d.RectFrameCentY);
            writer.Write(d.RectFrameLength);
            writer.Write(d.RectFrameWidth);
            writer.Write(d.RectFrameCornRad);
            writer.Write((int)d.RectFramePosType);
            WritePointArray(writer, d.RecCorners);
            WritePointArray(writer, d.ShadowRecCornersStart);
            WritePointArray(writer, d.ShadowRecCornersEnd);
            WritePointArray(writer, d.ShadowRecCornersCent);
            if (d.RecCornersBezierPoints == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(d.RecCornersBezierPoints.Length);
                foreach (List<Point> points in d.RecCornersBezierPoints)
                {
                    WritePointList(writer, points);
                }
            }
            writer.Write((int)d.FrameType);
            WriteString(writer, d.CutDir);
            WriteString(writer, d.KerfOff);
            writer.Write(d.FeedrateOverridePercentage);

            WriteIntList(writer, d.GroupEventStartList);
            WriteIntList(writer, d.NumCopiesList);
            writer.Write(d.SheetLength);
            writer.Write(d.SheetWidth);
            writer.Write(d.NestSpacing);

            WriteString(writer, d.PostComment);
            WriteString(writer, d.FileName);
            WriteString(writer, d.JobName);
            WriteString(writer, d.Text);
            writer.Write(d.DecAcc);
        }

        private static void WriteString(BinaryWriter writer, string value)
        {
            writer.Write(value != null);
            if (value != null)
            {
                writer.Write(value);
            }
        }

        private static void WritePoint(BinaryWriter writer, Point point)
        {
            writer.Write(point.X);
            writer.Write(point.Y);
        }

        private static void WritePointList(BinaryWriter writer, List<Point> points)
        {
            if (points == null)
            {
                writer.Write(-1);
                return;
            }
            writer.Write(points.Count);
            foreach (Point point in points)
            {
                WritePoint(writer, point);
            }
        }

        private static void WritePointArray(BinaryWriter writer, Point[] points)
        {
            if (points == null)
            {
                writer.Write(-1);
                return;
            }
            writer.Write(points.Length);
            foreach (Point point in points)
            {
                WritePoint(writer, point);
            }
        }

        private static void WriteIntList(BinaryWriter writer, List<int> values)
        {
            if (values == null)
            {
                writer.Write(-1);
                return;
            }
            writer.Write(values.Count);
            foreach (int value in values)
            {
                writer.Write(value);
            }
        }

        #endregion

        #region Reading

        private static List<Data> ReadDataList(BinaryReader reader)
        {
            int count = ReadCount(reader);
            if (count < 0)
            {
                return null;
            }
            List<Data> list = new List<Data>(count);
            for (int i = 0; i < count; i++)
            {
                list.Add(ReadData(reader));
            }
            return list;
        }

        private static Data ReadData(BinaryReader reader)
        {
            Data d = new Data();
            d.Type = (Data.Shape)reader.ReadInt32();
            d.ParentType = (Data.Shape)reader.ReadInt32();
            d.UID = reader.ReadInt32();
            d.EventNumber = reader.ReadInt32();
            d.GroupNumber = reader.ReadInt32();
            d.MaxGroupNumber = reader.ReadInt32();
            d.GroupName = ReadString(reader);
            d.GroupApplication = (Constants.GroupApplications)reader.ReadInt32();
            d.Collapsed = reader.ReadBoolean();
            d.SubEvents = ReadDataList(reader);
            d.SkipEvent = reader.ReadBoolean();
            d.SkipEventList = ReadIntList(reader);
            d.StartEvent = reader.ReadInt32();
            d.EndEvent = reader.ReadInt32();
            d.StartUID = reader.ReadInt32();
            d.EndUID = reader.ReadInt32();

            d.StartX = reader.ReadDouble();
            d.StartY = reader.ReadDouble();
            d.EndX = reader.ReadDouble();
            d.EndY = reader.ReadDouble();
            d.ShadowStartX = reader.ReadDouble();
            d.ShadowStartY = reader.ReadDouble();
            d.ShadowEndX = reader.ReadDouble();
            d.ShadowEndY = reader.ReadDouble();
            d.Angle = reader.ReadDouble();
            d.Length = reader.ReadDouble();
            d.RotDecDegrees = reader.ReadDouble();

            d.LeadInType = (Constants.LeadType)reader.ReadInt32();
            d.LeadInDir = (Constants.Direction)reader.ReadInt32();
            d.LeadOutDir = ReadString(reader);
            d.LeadInLengthOrRadius = reader.ReadDouble();
            d.LeadOutLengthOrRadius = reader.ReadDouble();
            d.LeadInStart = ReadPoint(reader);
            d.LeadOutEnd = ReadPoint(reader);
            d.LeadInArcBezierPoints = ReadPointList(reader);
            d.LeadOutArcBezierPoints = ReadPointList(reader);
            d.ConnRad = reader.ReadDouble();
            d.ConnRadEnd = ReadPoint(reader);
            d.ConnRadBezierPoints = ReadPointList(reader);
            d.EventBezierPoints = ReadPointList(reader);
            d.Degree = reader.ReadInt32();

            d.ArcCentX = reader.ReadDouble();
            d.ArcCentY = reader.ReadDouble();
            d.ArcRad = reader.ReadDouble();
            d.ArcAngle = reader.ReadDouble();
            d.ArcAngleLess = ReadString(reader);
            d.ArcMidX = reader.ReadDouble();
            d.ArcMidY = reader.ReadDouble();
            d.ArcDir = ReadString(reader);

            d.CircFrameCentX = reader.ReadDouble();
            d.CircFrameCentY = reader.ReadDouble();
            d.CircFrameDia = reader.ReadDouble();
            d.RectFrameCentX = reader.ReadDouble();
            d.RectFrameCentY = reader.ReadDouble();
            d.RectFrameLength = reader.ReadDouble();
            d.RectFrameWidth = reader.ReadDouble();
            d.RectFrameCornRad = reader.ReadDouble();
            d.RectFramePosType = (Constants.PositionTypes)reader.ReadInt32();
            d.RecCorners = ReadPointArray(reader);
            d.ShadowRecCornersStart = ReadPointArray(reader);
            d.ShadowRecCornersEnd = ReadPointArray(reader);
            d.ShadowRecCornersCent = ReadPointArray(reader);
            int cornerCount = ReadCount(reader);
            if (cornerCount < 0)
            {
                d.RecCornersBezierPoints = null;
            }
            else
            {
                d.RecCornersBezierPoints = new List<Point>[cornerCount];
                for (int i = 0; i < cornerCount; i++)
                {
                    d.RecCornersBezierPoints[i] = ReadPointList(reader);
                }
            }
            d.FrameType = (Constants.FrameTypes)reader.ReadInt32();
            d.CutDir = ReadString(reader);
            d.KerfOff = ReadString(reader);
            d.FeedrateOverridePercentage = reader.ReadDouble();

            d.GroupEventStartList = ReadIntList(reader);
            d.NumCopiesList = ReadIntList(reader);
            d.SheetLength = reader.ReadDouble();
            d.SheetWidth = reader.ReadDouble();
            d.NestSpacing = reader.ReadDouble();

            d.PostComment = ReadString(reader);
            d.FileName = ReadString(reader);
            d.JobName = ReadString(reader);
            d.Text = ReadString(reader);
            d.DecAcc = reader.ReadInt32();
            return d;
        }

        /// <summary>
        /// Reads the count written before a list or an array: -1 for null, otherwise the number of
        /// items. Any other negative number, or one larger than the bytes left could hold, means
        /// the file is damaged.
        /// </summary>
        private static int ReadCount(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            long left = reader.BaseStream.Length - reader.BaseStream.Position;
            if (count < -1 || count > left)
            {
                throw new InvalidDataException("The job file is damaged.");
            }
            return count;
        }

        private static string ReadString(BinaryReader reader)
        {
            return reader.ReadBoolean() ? reader.ReadString() : null;
        }

        private static Point ReadPoint(BinaryReader reader)
        {
            double x = reader.ReadDouble();
            double y = reader.ReadDouble();
            return new Point(x, y);
        }

        private static List<Point> ReadPointList(BinaryReader reader)
        {
            int count = ReadCount(reader);
            if (count < 0)
            {
                return null;
            }
            List<Point> points = new List<Point>(count);
            for (int i = 0; i < count; i++)
            {
                points.Add(ReadPoint(reader));
            }
            return points;
        }

        private static Point[] ReadPointArray(BinaryReader reader)
        {
            int count = ReadCount(reader);
            if (count < 0)
            {
                return null;
            }
            Point[] points = new Point[count];
            for (int i = 0; i < count; i++)
            {
                points[i] = ReadPoint(reader);
            }
            return points;
        }

        private static List<int> ReadIntList(BinaryReader reader)
        {
            int count = ReadCount(reader);
            if (count < 0)
            {
                return null;
            }
            List<int> values = new List<int>(count);
            for (int i = 0; i < count; i++)
            {
                values.Add(reader.ReadInt32());
            }
            return values;
        }

        #endregion

        /// <summary>
        /// Gives every event, sub-events included, the list colours of an unselected event. A
        /// saved job may hold the highlight of the events selected when it was saved, which must
        /// not come back as a selection.
        /// </summary>
        private static void ApplyListColors(List<Data> data, SolidColorBrush fontColor, SolidColorBrush backgroundColor)
        {
            if (data == null)
            {
                return;
            }
            foreach (Data item in data)
            {
                item.FontColor = fontColor;
                item.BackgroundColor = backgroundColor;
                ApplyListColors(item.SubEvents, fontColor, backgroundColor);
            }
        }
    }
}
