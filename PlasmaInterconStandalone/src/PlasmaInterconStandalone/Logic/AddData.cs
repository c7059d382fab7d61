using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// AddData.
    /// </summary>
    public static class AddData
    {
        public static Data AddLineData(List<Data> data, int currEvent)
        {
            // The line menu's CheckValues has resolved the boxes. A modified line keeps its UID,
            // kerf side, lead type and direction; a new one goes where StoreInDataSet inserts it.
            var menu = MainWindow.mainWindow.GetLineMenu();
            bool modify = MainWindow.modifyClicked;
            int index = ViewModel.EventStart.InsertIndex(currEvent, modify);
            Data line = modify ? data[currEvent].Clone() : new Data { KerfOff = HelperFunctions.GetLastKerfOffset(data, index), LeadInDir = Constants.Direction.CW };
            line.Type = Data.Shape.Line;
            line.Text = "Line";
            line.PostComment = "--- Line ---";
            SetStraightMove(line, data, index, modify, menu);
            line.FeedrateOverridePercentage = menu.FeedrateOverridePercentage;

            line.ConnRad = menu.ConnectRadius;
            line.LeadInLengthOrRadius = menu.LeadInLength;
            line.LeadOutLengthOrRadius = menu.LeadOutLength;
            // A lead entered on a line without a lead type is a straight lead along the line.
            if (line.LeadInType == Constants.LeadType.None && (line.LeadInLengthOrRadius > 0 || line.LeadOutLengthOrRadius > 0))
            {
                line.LeadInType = Constants.LeadType.Tangential;
            }
            // The leads and the connecting radius are worked out from the shadow geometry.
            return LeadInOut.CalculateLeadInOut(line);
        }

        public static Data AddArcData(List<Data> data, int currEvent)
        {
            // The arc menu has solved the arc in AllValuesAcceptable, or after a cut in
            // RecalculateParams. When the recalculation found no arc, the event stays as it was.
            var menu = MainWindow.mainWindow.GetArcMenu();
            if (!menu.IsSolved && !menu.AllValuesAcceptable(menu.ArcType))
            {
                return data[currEvent].Clone();
            }

            Data arc = ModifiedOrNew(data, currEvent, menu.Modify);
            arc.Type = Data.Shape.Arc;
            arc.PostComment = "--- Arc " + menu.ArcDir + " ---";
            arc.KerfOff = menu.KerfOff;
            arc.StartX = arc.ShadowStartX = menu.StartPoint.X;
            arc.StartY = arc.ShadowStartY = menu.StartPoint.Y;
            arc.EndX = arc.ShadowEndX = menu.EndPoint.X;
            arc.EndY = arc.ShadowEndY = menu.EndPoint.Y;
            arc.ArcCentX = menu.Center.X;
            arc.ArcCentY = menu.Center.Y;
            arc.ArcMidX = menu.MidPoint.X;
            arc.ArcMidY = menu.MidPoint.Y;
            arc.ArcRad = menu.Radius;
            arc.ArcAngle = menu.Sweep;
            arc.ArcAngleLess = menu.Sweep <= 180 ? "YES" : "NO";
            arc.ArcDir = menu.ArcDir;
            arc.EventBezierPoints = ArcCalc.CalculateBezierPoints(menu.Center, menu.StartPoint, menu.EndPoint, menu.Radius, menu.Sweep, menu.ArcDir == "CW");
            arc.ConnRad = menu.ConnRad;
            arc.LeadInDir = menu.LeadInDir;
            return SetLeads(arc, menu);
        }

        public static Data AddCircData(List<Data> data, int currEvent)
        {
            // The circle is cut from its top point round to it again, like an imported circle.
            var menu = MainWindow.mainWindow.GetCircMenu();
            Data circle = ModifiedOrNew(data, currEvent, menu.Modify);
            Point center = menu.Center;
            double radius = menu.CircFrameDia / 2.0;
            Point start = new Point(center.X, center.Y + radius);

            circle.Type = Data.Shape.Circ;
            circle.FrameType = menu.FrameType;
            circle.CutDir = menu.CutDir;
            circle.PostComment = "--- " + menu.FrameType + " Circ Frame ---";
            circle.CircFrameCentX = center.X;
            circle.CircFrameCentY = center.Y;
            circle.CircFrameDia = menu.CircFrameDia;
            circle.StartX = circle.ShadowStartX = circle.EndX = circle.ShadowEndX = start.X;
            circle.StartY = circle.ShadowStartY = circle.EndY = circle.ShadowEndY = start.Y;
            circle.EventBezierPoints = ArcCalc.CalculateBezierPoints(center, start, start, radius, 360, circle.CutDir == "CW");

            // Inside and outside frames take kerf and lead side from their cut direction; a
            // centre frame keeps its own lead side.
            (Constants.Direction leadInDir, string kerfOff) = HelperFunctions.CheckLeadInDirAndKerfOffsetForFrame(circle.FrameType, circle.CutDir);
            circle.KerfOff = circle.FrameType == Constants.FrameTypes.Center ? menu.KerfOff : kerfOff;
            circle.LeadInDir = circle.FrameType == Constants.FrameTypes.Center ? menu.LeadInDir : leadInDir;
            return SetLeads(circle, menu);
        }

        public static Data AddRectData(List<Data> data, int currEvent)
        {
            // The rectangle is cut from the middle of its top side round to it again. Its corners
            // are 0 lower left, 1 upper left, 2 upper right and 3 lower right; a CW cut passes
            // them as 2, 3, 0, 1.
            var menu = MainWindow.mainWindow.GetRecMenu();
            Data rect = ModifiedOrNew(data, currEvent, menu.Modify);
            Point position = menu.Position;
            double length = Math.Abs(menu.RecFrameLength);
            double width = Math.Abs(menu.RecFrameWidth);
            // The corner radius can round at most a whole short side.
            double cornRad = Math.Min(Math.Max(0, menu.RecFrameCornRad), Math.Min(length, width) / 2.0);

            rect.Type = Data.Shape.Rect;
            rect.FrameType = menu.FrameType;
            rect.CutDir = menu.CutDir;
            rect.PostComment = "--- " + menu.FrameType + " Rect Frame ---";
            rect.RectFramePosType = menu.RectFramePosType;
            rect.RectFrameCentX = position.X;
            rect.RectFrameCentY = position.Y;
            rect.RectFrameLength = length;
            rect.RectFrameWidth = width;
            rect.RectFrameCornRad = cornRad;

            Point center = HelperFunctions.GetCenterPointOfRect(rect);
            double left = center.X - (length / 2.0);
            double right = center.X + (length / 2.0);
            double bottom = center.Y - (width / 2.0);
            double top = center.Y + (width / 2.0);
            rect.RecCorners = new Point[] { new Point(left, bottom), new Point(left, top), new Point(right, top), new Point(right, bottom) };
            rect.StartX = rect.ShadowStartX = rect.EndX = rect.ShadowEndX = center.X;
            rect.StartY = rect.ShadowStartY = rect.EndY = rect.ShadowEndY = top;

            // Travelling CW, corner i is entered along incoming[i] and left along the direction
            // into the next corner, incoming[(i + 1) % 4]. Its arc starts cornRad before the
            // corner and ends cornRad after it; a CCW cut runs the same arcs backwards.
            Vector[] incoming = new Vector[] { new Vector(-1, 0), new Vector(0, 1), new Vector(1, 0), new Vector(0, -1) };
            rect.ShadowRecCornersStart = new Point[4];
            rect.ShadowRecCornersEnd = new Point[4];
            rect.ShadowRecCornersCent = new Point[4];
            rect.RecCornersBezierPoints = new List<Point>[4];
            for (int i = 0; i < 4; i++)
            {
                Vector outgoing = incoming[(i + 1) % 4];
                Point arcStart = rect.RecCorners[i] - (cornRad * incoming[i]);
                Point arcEnd = rect.RecCorners[i] + (cornRad * outgoing);
                rect.ShadowRecCornersCent[i] = arcStart + (cornRad * outgoing);
                rect.ShadowRecCornersStart[i] = rect.CutDir == "CW" ? arcStart : arcEnd;
                rect.ShadowRecCornersEnd[i] = rect.CutDir == "CW" ? arcEnd : arcStart;
                rect.RecCornersBezierPoints[i] = ArcCalc.CalculateBezierPoints(rect.ShadowRecCornersCent[i], rect.ShadowRecCornersStart[i], rect.ShadowRecCornersEnd[i], cornRad, 90, rect.CutDir == "CW");
            }

            (Constants.Direction leadInDir, string kerfOff) = HelperFunctions.CheckLeadInDirAndKerfOffsetForFrame(rect.FrameType, rect.CutDir);
            rect.KerfOff = rect.FrameType == Constants.FrameTypes.Center ? menu.KerfOff : kerfOff;
            rect.LeadInDir = rect.FrameType == Constants.FrameTypes.Center ? menu.LeadInDir : leadInDir;
            return SetLeads(rect, menu);
        }

        public static Data AddRapidData(List<Data> data, int currEvent, object unknown)
        {
            // The rapid menu's CheckValues has resolved the boxes; the third argument is not used
            // (the caller passes null). A modified rapid keeps its UID; a new one goes where
            // StoreInDataSet inserts it.
            var menu = MainWindow.mainWindow.GetRapidMenu();
            bool modify = MainWindow.modifyClicked;
            int index = ViewModel.EventStart.InsertIndex(currEvent, modify);
            Data rapid = modify ? data[currEvent].Clone() : new Data();
            rapid.Type = Data.Shape.Rapid;
            rapid.Text = "Rapid";
            rapid.PostComment = "--- Rapid ---";
            SetStraightMove(rapid, data, index, modify, menu);
            return rapid;
        }

        public static Data AddHeaderData(List<Data> data)
        {
            // The header is rebuilt from a copy of the old one, so the values it carries for the
            // whole job (the group counter among them) stay. It has no event before it: it stays
            // at the origin where the job starts.
            var menu = MainWindow.mainWindow.GetHeaderMenu();
            Data header = data.Count > 0 && data[0].Type == Data.Shape.Header ? data[0].Clone() : new Data();
            header.Type = Data.Shape.Header;
            header.Text = "Header";
            header.UID = header.UID >= 0 ? header.UID : UndoRedo.ValidateUID(data, -1);

            // A blank file name keeps the old one. The name always ends in ".icp", which the job
            // name drops when it is left blank.
            string fileName = string.IsNullOrWhiteSpace(menu.FileNameScreen) ? header.FileName : menu.FileNameScreen.Trim();
            if (!fileName.EndsWith(".icp", StringComparison.OrdinalIgnoreCase))
            {
                fileName += ".icp";
            }
            header.FileName = fileName;
            header.JobName = string.IsNullOrWhiteSpace(menu.JobNameScreen) ? fileName.Substring(0, fileName.Length - 4) : menu.JobNameScreen.Trim();
            return header;
        }

        public static Data AddRepeatData(List<Data> data, int currEvent)
        {
            // The increments are kept in RectFrameLength, RectFrameWidth and Angle, the count in
            // NumCopiesList.
            var menu = MainWindow.mainWindow.GetRepeatMenu();
            Data repeat = NewCopyEvent(data, currEvent, menu, Data.Shape.Repeat, "--- Repeat ---");
            repeat.RectFrameLength = menu.IncrementX;
            repeat.RectFrameWidth = menu.IncrementY;
            repeat.Angle = menu.RotIncrement;
            repeat.NumCopiesList = new List<int> { menu.NumCopies };
            return repeat;
        }

        public static Data AddRotateData(List<Data> data, int currEvent)
        {
            // As a repeat, but the copies are turned about the centre, which is kept in ArcCentX
            // and ArcCentY; the start angle is kept in Angle, the increment in ArcAngle and the
            // end angle in Length.
            var menu = MainWindow.mainWindow.GetRotateMenu();
            Data rotate = NewCopyEvent(data, currEvent, menu, Data.Shape.Rotate, "--- Rotate ---");
            Point center = menu.Center;
            rotate.ArcCentX = center.X;
            rotate.ArcCentY = center.Y;
            rotate.Angle = menu.StartAngle;
            rotate.ArcAngle = menu.AngleIncrement;
            rotate.Length = menu.EndAngle;
            return rotate;
        }

        public static Data AddMirrorData(List<Data> data, int currEvent)
        {
            // As a repeat, but the one copy is mirrored about the line through the point kept in
            // ArcCentX and ArcCentY at the angle kept in Angle.
            var menu = MainWindow.mainWindow.GetMirrorMenu();
            Data mirror = NewCopyEvent(data, currEvent, menu, Data.Shape.Mirror, "--- Mirror ---");
            Point linePoint = menu.LinePoint;
            mirror.ArcCentX = linePoint.X;
            mirror.ArcCentY = linePoint.Y;
            mirror.Angle = menu.LineAngle;
            return mirror;
        }

        /// <summary>
        /// A copy of data[currEvent] to modify, or a new event with a UID of its own.
        /// </summary>
        private static Data ModifiedOrNew(List<Data> data, int currEvent, bool modify)
        {
            return modify ? data[currEvent].Clone() : new Data { UID = UndoRedo.ValidateUID(data, -1) };
        }

        /// <summary>
        /// Gives a rapid or line its UID (a modified one keeps its own) and the move from the end
        /// of the event before index to the end point the menu resolved, at the menu's rotary
        /// position.
        /// </summary>
        private static void SetStraightMove(Data move, List<Data> data, int index, bool modify, ViewModel.StraightMoveMenuViewModel menu)
        {
            move.UID = modify && move.UID >= 0 ? move.UID : UndoRedo.ValidateUID(data, -1);

            Point start = HelperFunctions.SetCurr(data, index);
            Point end = new Point(menu.EndX, menu.EndY);
            move.StartX = move.ShadowStartX = start.X;
            move.StartY = move.ShadowStartY = start.Y;
            move.EndX = move.ShadowEndX = end.X;
            move.EndY = move.ShadowEndY = end.Y;
            move.Angle = Geometry.Angle(1, start, end);
            move.Length = Geometry.LineLength(start, end);
            move.RotDecDegrees = menu.RotDecDegrees;
        }

        /// <summary>
        /// Gives an arc or frame the lead lengths and feedrate override of its menu, and the
        /// menu's lead type, or an arc lead when a lead is entered but the menu has no lead type
        /// (as after grouping took the leads away); then works out its leads.
        /// </summary>
        private static Data SetLeads(Data cut, ViewModel.CutMenuViewModel menu)
        {
            cut.LeadInLengthOrRadius = menu.LeadInLengthOrRadius;
            cut.LeadOutLengthOrRadius = menu.LeadOutLengthOrRadius;
            cut.LeadInType = menu.LeadInType == Constants.LeadType.None && (cut.LeadInLengthOrRadius > 0 || cut.LeadOutLengthOrRadius > 0) ? Constants.LeadType.Arc : menu.LeadInType;
            cut.FeedrateOverridePercentage = menu.FeedrateOverridePercent;
            return LeadInOut.CalculateLeadInOut(cut);
        }

        /// <summary>
        /// The repeat, rotate or mirror event (of type, with postComment) its menu makes, with
        /// the range of events it copies and the copies as its sub-events. The copies are made
        /// again from the events in the range each time, so the event follows changes to them. A
        /// modified event keeps its UID.
        /// </summary>
        private static Data NewCopyEvent(List<Data> data, int currEvent, ViewModel.CopyMenuViewModel menu, Data.Shape type, string postComment)
        {
            Data copy = ModifiedOrNew(data, currEvent, menu.Modify);
            copy.Type = type;
            copy.PostComment = postComment;
            copy.StartEvent = menu.StartEvent;
            copy.EndEvent = menu.EndEvent;
            copy.StartUID = SubProgramCopies.UIDOf(data, menu.StartEvent);
            copy.EndUID = SubProgramCopies.UIDOf(data, menu.EndEvent);
            copy.SubEvents = menu.CreateCopies(data, menu.Modify ? data[currEvent].EventNumber : -1);
            SetSubProgramStartAndEnd(copy);
            return copy;
        }

        /// <summary>
        /// The imported shape at data[currEvent] as its menu leaves it: its events in the menu's
        /// order, so that the cut starts where the menu moved the start to. The shape's own lead-in
        /// goes on its first event and its lead-out on its last (both with the shape's lead type
        /// and side, the leads of the other events removed), every event takes the shape's kerf
        /// offset, and the shape starts and ends where its first and last events do, its
        /// LeadInStart and LeadOutEnd being those of the leads.
        /// </summary>
        public static Data AddUnmodifiableData(List<Data> data, int currEvent)
        {
            Data shape = data[currEvent].Clone();
            ViewModel.UnmodifiableMenuViewModel menu = MainWindow.mainWindow?.GetUnmodifiableMenu();
            if (menu != null && menu.SubEvents.Count == shape.SubEvents.Count)
            {
                shape.SubEvents = menu.SubEvents.ConvertAll(item => item.Clone());
            }
            if (shape.SubEvents.Count == 0)
            {
                return shape;
            }

            foreach (Data item in shape.SubEvents)
            {
                item.LeadInType = Constants.LeadType.None;
                item.LeadInLengthOrRadius = 0;
                item.LeadOutLengthOrRadius = 0;
                item.KerfOff = shape.KerfOff;
            }

            int lastIndex = shape.SubEvents.Count - 1;
            Data first = shape.SubEvents[0];
            first.LeadInType = shape.LeadInType;
            first.LeadInDir = shape.LeadInDir;
            first.LeadInLengthOrRadius = shape.LeadInLengthOrRadius;
            Data last = shape.SubEvents[lastIndex];
            last.LeadInType = shape.LeadInType;
            last.LeadInDir = shape.LeadInDir;
            last.LeadOutLengthOrRadius = shape.LeadOutLengthOrRadius;

            shape.SubEvents[0] = LeadInOut.CalculateLeadInOut(first);
            if (lastIndex > 0)
            {
                shape.SubEvents[lastIndex] = LeadInOut.CalculateLeadInOut(last);
            }

            SetSubProgramStartAndEnd(shape);
            shape.LeadInStart = shape.SubEvents[0].LeadInStart;
            shape.LeadOutEnd = shape.SubEvents[lastIndex].LeadOutEnd;
            HelperFunctions.UpdateSubEventParentType(shape);
            return shape;
        }

        /// <summary>
        /// Gives a container (an Unmodifiable DXF/SVG contour, a nest, ...) the start of its first
        /// sub-event and the end of its last one, cut and shadow values alike, going down through
        /// nested containers to the first and last plain events. A container without sub-events
        /// keeps its values.
        /// </summary>
        /// <param name="data">The container.</param>
        public static void SetSubProgramStartAndEnd(Data data)
        {
            if (data.SubEvents.Count == 0)
            {
                return;
            }
            Data first = data.SubEvents[0];
            while (first.SubEvents.Count > 0)
            {
                first = first.SubEvents[0];
            }
            Data last = data.SubEvents[data.SubEvents.Count - 1];
            while (last.SubEvents.Count > 0)
            {
                last = last.SubEvents[last.SubEvents.Count - 1];
            }
            data.StartX = first.StartX;
            data.StartY = first.StartY;
            data.ShadowStartX = first.ShadowStartX;
            data.ShadowStartY = first.ShadowStartY;
            data.EndX = last.EndX;
            data.EndY = last.EndY;
            data.ShadowEndX = last.ShadowEndX;
            data.ShadowEndY = last.ShadowEndY;
        }
    }
}
