using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The repeat menu: the range of events to copy (start and end event numbers), how many copies
    /// to make, and how far each copy moves on from the one before: an X and Y increment and a
    /// rotary (fourth axis) increment. A modified repeat shows its own values. AddData.AddRepeatData
    /// builds the event from this menu. The static Translate helpers move one event by an
    /// increment; HelperFunctions.TranslateEvents uses them for every event it moves.
    /// </summary>
    public class RepeatMenuViewModel : CopyMenuViewModel
    {
        private string _numCopiesScreen = "";
        private string _incrementXScreen = "";
        private string _incrementYScreen = "";
        private string _rotIncrementScreen = "";

        /// <summary>
        /// Opens the menu for the repeat at currEvent of data when modify is set, otherwise for a
        /// new repeat at the placeholder. A repeat keeps its increments in RectFrameLength (X),
        /// RectFrameWidth (Y) and Angle (rotary), and its number of copies as the one entry of
        /// NumCopiesList.
        /// </summary>
        public RepeatMenuViewModel(MainViewModel context, List<Data> data, int currEvent, bool modify)
            : base(context, data, currEvent, modify)
        {
            if (modify)
            {
                Data repeat = data[currEvent];
                NumCopiesScreen = (repeat.NumCopiesList.Count > 0 ? repeat.NumCopiesList[0] : 1).ToString(CultureInfo.InvariantCulture);
                IncrementXScreen = screenValues.Show("IncrementXScreen", repeat.RectFrameLength);
                IncrementYScreen = screenValues.Show("IncrementYScreen", repeat.RectFrameWidth);
                RotIncrementScreen = screenValues.Show("RotIncrementScreen", repeat.Angle);
            }
            else
            {
                NumCopiesScreen = "1";
                IncrementXScreen = screenValues.Show("IncrementXScreen", 0);
                IncrementYScreen = screenValues.Show("IncrementYScreen", 0);
                RotIncrementScreen = screenValues.Show("RotIncrementScreen", 0);
            }
        }

        /// <summary>
        /// The number of copies, from 1 up to SubProgramCopies.MaxCopies; an empty box makes one.
        /// </summary>
        public int NumCopies
        {
            get
            {
                if (!int.TryParse((NumCopiesScreen ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int copies))
                {
                    return 1;
                }
                return Math.Max(1, Math.Min(SubProgramCopies.MaxCopies, copies));
            }
        }

        /// <summary>
        /// How far each copy moves along X from the one before; 0 when empty.
        /// </summary>
        public double IncrementX
        {
            get { return screenValues.Read("IncrementXScreen", IncrementXScreen, 0); }
        }

        /// <summary>
        /// How far each copy moves along Y from the one before; 0 when empty.
        /// </summary>
        public double IncrementY
        {
            get { return screenValues.Read("IncrementYScreen", IncrementYScreen, 0); }
        }

        /// <summary>
        /// How far each copy turns the rotary axis on from the one before, in degrees; 0 when
        /// empty.
        /// </summary>
        public double RotIncrement
        {
            get { return screenValues.Read("RotIncrementScreen", RotIncrementScreen, 0); }
        }

        /// <summary>
        /// The number of copies.
        /// </summary>
        public string NumCopiesScreen
        {
            get { return _numCopiesScreen; }
            set
            {
                _numCopiesScreen = value;
                OnPropertyChanged("NumCopiesScreen");
            }
        }

        /// <summary>
        /// The X increment per copy.
        /// </summary>
        public string IncrementXScreen
        {
            get { return _incrementXScreen; }
            set
            {
                _incrementXScreen = value;
                OnPropertyChanged("IncrementXScreen");
            }
        }

        /// <summary>
        /// The Y increment per copy.
        /// </summary>
        public string IncrementYScreen
        {
            get { return _incrementYScreen; }
            set
            {
                _incrementYScreen = value;
                OnPropertyChanged("IncrementYScreen");
            }
        }

        /// <summary>
        /// The rotary axis increment per copy, in degrees.
        /// </summary>
        public string RotIncrementScreen
        {
            get { return _rotIncrementScreen; }
            set
            {
                _rotIncrementScreen = value;
                OnPropertyChanged("RotIncrementScreen");
            }
        }

        /// <summary>
        /// The copies of source: copy k (from 1) moved by k times the X and Y increments, its
        /// rapids and lines turned k times the rotary increment further.
        /// </summary>
        protected override List<List<Data>> MakeCopies(List<Data> source)
        {
            List<List<Data>> copies = new List<List<Data>>();
            for (int k = 1; k <= NumCopies; k++)
            {
                List<Data> copy = HelperFunctions.TranslateEvents(source, k * IncrementX, k * IncrementY);
                foreach (Data item in copy.Where(item => item.Type == Data.Shape.Rapid || item.Type == Data.Shape.Line))
                {
                    TranslateFourthAxis(item, k * RotIncrement);
                }
                copies.Add(copy);
            }
            return copies;
        }

        /// <summary>
        /// Moves the start and end points of data, screen and shadow values alike, by the
        /// increments, and returns data. A rotate's centre and a mirror's line point are positions
        /// too (AddData keeps them in ArcCentX and ArcCentY), so they move with their events.
        /// </summary>
        public static Data TranslateStartAndEnd(Data data, double incrementX, double incrementY)
        {
            data.StartX += incrementX;
            data.StartY += incrementY;
            data.EndX += incrementX;
            data.EndY += incrementY;
            data.ShadowStartX += incrementX;
            data.ShadowStartY += incrementY;
            data.ShadowEndX += incrementX;
            data.ShadowEndY += incrementY;
            if (data.Type == Data.Shape.Rotate || data.Type == Data.Shape.Mirror)
            {
                data.ArcCentX += incrementX;
                data.ArcCentY += incrementY;
            }
            return data;
        }

        /// <summary>
        /// Turns the rotary (fourth) axis value of data by increment degrees, and returns data.
        /// </summary>
        public static Data TranslateFourthAxis(Data data, double increment)
        {
            data.RotDecDegrees += increment;
            return data;
        }

        /// <summary>
        /// Moves an arc's centre, mid point and curve points by the increments, and returns data.
        /// </summary>
        public static Data TranslateArc(Data data, double incrementX, double incrementY)
        {
            data.ArcCentX += incrementX;
            data.ArcCentY += incrementY;
            data.ArcMidX += incrementX;
            data.ArcMidY += incrementY;
            data.EventBezierPoints = Shift(data.EventBezierPoints, incrementX, incrementY);
            return data;
        }

        /// <summary>
        /// Moves a circle frame's centre and curve points by the increments, and returns data.
        /// </summary>
        public static Data TranslateCirc(Data data, double incrementX, double incrementY)
        {
            data.CircFrameCentX += incrementX;
            data.CircFrameCentY += incrementY;
            data.EventBezierPoints = Shift(data.EventBezierPoints, incrementX, incrementY);
            return data;
        }

        /// <summary>
        /// Moves a rectangle frame's position, corners, rounded corner points and corner curves by
        /// the increments, and returns data.
        /// </summary>
        public static Data TranslateRect(Data data, double incrementX, double incrementY)
        {
            data.RectFrameCentX += incrementX;
            data.RectFrameCentY += incrementY;
            data.RecCorners = Shift(data.RecCorners, incrementX, incrementY);
            data.ShadowRecCornersStart = Shift(data.ShadowRecCornersStart, incrementX, incrementY);
            data.ShadowRecCornersEnd = Shift(data.ShadowRecCornersEnd, incrementX, incrementY);
            data.ShadowRecCornersCent = Shift(data.ShadowRecCornersCent, incrementX, incrementY);
            data.RecCornersBezierPoints = data.RecCornersBezierPoints?.Select(points => Shift(points, incrementX, incrementY)).ToArray();
            return data;
        }

        /// <summary>
        /// Moves a Bezier curve's points by the increments, and returns data.
        /// </summary>
        public static Data TranslateBezier(Data data, double incrementX, double incrementY)
        {
            data.EventBezierPoints = Shift(data.EventBezierPoints, incrementX, incrementY);
            return data;
        }

        /// <summary>
        /// Moves the lead-in's start and curve points by the increments, and returns data.
        /// </summary>
        public static Data TranslateLeadIn(Data data, double incrementX, double incrementY)
        {
            data.LeadInStart = new Point(data.LeadInStart.X + incrementX, data.LeadInStart.Y + incrementY);
            data.LeadInArcBezierPoints = Shift(data.LeadInArcBezierPoints, incrementX, incrementY);
            return data;
        }

        /// <summary>
        /// Moves the lead-out's end and curve points by the increments, and returns data.
        /// </summary>
        public static Data TranslateLeadOut(Data data, double incrementX, double incrementY)
        {
            data.LeadOutEnd = new Point(data.LeadOutEnd.X + incrementX, data.LeadOutEnd.Y + incrementY);
            data.LeadOutArcBezierPoints = Shift(data.LeadOutArcBezierPoints, incrementX, incrementY);
            return data;
        }

        /// <summary>
        /// Moves the connecting radius's end and curve points by the increments, and returns data.
        /// The radius moves with its own event, so events and index (the list it is in and its
        /// place there) are not needed.
        /// </summary>
        public static Data TranslateConnRad(Data data, double incrementX, double incrementY, List<Data> events, int index)
        {
            data.ConnRadEnd = new Point(data.ConnRadEnd.X + incrementX, data.ConnRadEnd.Y + incrementY);
            data.ConnRadBezierPoints = Shift(data.ConnRadBezierPoints, incrementX, incrementY);
            return data;
        }

        private static List<Point> Shift(List<Point> points, double incrementX, double incrementY)
        {
            return points?.Select(p => new Point(p.X + incrementX, p.Y + incrementY)).ToList();
        }

        private static Point[] Shift(Point[] points, double incrementX, double incrementY)
        {
            return points?.Select(p => new Point(p.X + incrementX, p.Y + incrementY)).ToArray();
        }
    }
}
