using System;
using System.Collections.Generic;
using System.Windows;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The text boxes of one math help solver. A box the user typed in (or copied a value into) is
    /// a known value and is never overwritten by the solver; every other box is the solver's to
    /// fill with the value it found, "UNKNOWN" when there is none, or nothing when it has not
    /// enough to go on. A box the user has just emptied is left empty until another value
    /// changes, so that the solver does not write under the caret of someone retyping it.
    /// </summary>
    internal class MathHelpFields
    {
        /// <summary>
        /// Shown in a box the solver cannot fill. The copy keys never copy it into an event field.
        /// </summary>
        public const string Unknown = "UNKNOWN";

        private readonly MainViewModel context;
        private readonly Action<string> notify;
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();
        private readonly HashSet<string> typed = new HashSet<string>();
        private string justEmptied;

        /// <summary>
        /// Values are written with the decimal accuracy of context; notify is called with the
        /// property name of every box whose text changes.
        /// </summary>
        public MathHelpFields(MainViewModel context, Action<string> notify)
        {
            this.context = context;
            this.notify = notify;
        }

        /// <summary>
        /// True once the user has typed in any box.
        /// </summary>
        public bool AnyTyped
        {
            get { return typed.Count > 0; }
        }

        /// <summary>
        /// How far apart two values may be and still count as equal: ten units of the last decimal
        /// shown, so that values typed rounded to the decimal accuracy still meet (0.001 at 4
        /// decimals).
        /// </summary>
        public double Tolerance
        {
            get { return Math.Pow(10, 1 - Math.Max(2, Math.Min(12, context.DecimalAccuracy))); }
        }

        /// <summary>
        /// The text of the box name ("" when it has none).
        /// </summary>
        public string Get(string name)
        {
            string text;
            return texts.TryGetValue(name, out text) ? text : "";
        }

        /// <summary>
        /// The user typed value into the box name: it becomes a known value, or, when emptied, a
        /// box for the solver again.
        /// </summary>
        public void Type(string name, string value)
        {
            value = value ?? "";
            texts[name] = value;
            if (string.IsNullOrWhiteSpace(value))
            {
                typed.Remove(name);
                justEmptied = name;
            }
            else
            {
                typed.Add(name);
                justEmptied = null;
            }
            notify(name);
        }

        /// <summary>
        /// Lets the box the user emptied last be filled again.
        /// </summary>
        public void ForgetEmptied()
        {
            justEmptied = null;
        }

        /// <summary>
        /// True when the user typed in the box name.
        /// </summary>
        public bool IsTyped(string name)
        {
            return typed.Contains(name);
        }

        /// <summary>
        /// The number typed in the box name; false when the box is not typed in or holds no number.
        /// </summary>
        public bool TryRead(string name, out double value)
        {
            value = 0;
            return typed.Contains(name) && ScreenValue.TryParse(Get(name), out value);
        }

        /// <summary>
        /// The point typed in the boxes xName and yName; false unless both hold a number.
        /// </summary>
        public bool TryReadPoint(string xName, string yName, out Point point)
        {
            double x;
            double y;
            bool known = TryRead(xName, out x) & TryRead(yName, out y);
            point = new Point(x, y);
            return known;
        }

        /// <summary>
        /// The radius typed in the box name; false unless it holds a number above zero.
        /// </summary>
        public bool TryReadRadius(string name, out double radius)
        {
            return TryRead(name, out radius) && radius > 0;
        }

        /// <summary>
        /// The circle typed in the boxes xName and yName (its centre) and radiusName; false unless
        /// the centre is a point and the radius a number above zero.
        /// </summary>
        public bool TryReadCircle(string xName, string yName, string radiusName, out Point centre, out double radius)
        {
            return TryReadPoint(xName, yName, out centre) & TryReadRadius(radiusName, out radius);
        }

        /// <summary>
        /// Reads a line given by its two points (x1/y1 and x2/y2), or, when those are not both
        /// known, by one of them and its angle in degrees counter-clockwise from +X. When both
        /// points are known they win over a typed angle, and the angle box, unless typed in, shows
        /// the direction from point 1 to point 2 (UNKNOWN for two equal points); otherwise it is
        /// left empty. False when the boxes do not give a line.
        /// </summary>
        public bool TryReadLine(string x1, string y1, string x2, string y2, string angleName, out Point start, out Vector direction)
        {
            Point p1;
            Point p2;
            double angle;
            bool haveP1 = TryReadPoint(x1, y1, out p1);
            bool haveP2 = TryReadPoint(x2, y2, out p2);
            bool haveAngle = TryRead(angleName, out angle);
            start = p1;
            direction = new Vector();

            if (haveP1 && haveP2)
            {
                if (!Geometry.PointsEqual(p1, p2, 1e-12))
                {
                    direction = p2 - p1;
                    direction.Normalize();
                    Show(angleName, Geometry.Angle(1, p1, p2));
                    return true;
                }
                ShowUnknown(angleName);
            }
            else
            {
                ShowBlank(angleName);
            }

            if (haveAngle && (haveP1 || haveP2))
            {
                start = haveP1 ? p1 : p2;
                direction = new Vector(Math.Cos(Geometry.Radians(angle)), Math.Sin(Geometry.Radians(angle)));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes value into the box name unless the user typed there.
        /// </summary>
        public void Show(string name, double value)
        {
            Show(name, ScreenValue.Format(value, context.DecimalAccuracy));
        }

        /// <summary>
        /// Writes point into the boxes xName and yName unless the user typed there.
        /// </summary>
        public void Show(string xName, string yName, Point point)
        {
            Show(xName, point.X);
            Show(yName, point.Y);
        }

        /// <summary>
        /// Writes UNKNOWN into each named box the user did not type in.
        /// </summary>
        public void ShowUnknown(params string[] names)
        {
            foreach (string name in names)
            {
                Show(name, Unknown);
            }
        }

        /// <summary>
        /// Empties each named box the user did not type in.
        /// </summary>
        public void ShowBlank(params string[] names)
        {
            foreach (string name in names)
            {
                Show(name, "");
            }
        }

        /// <summary>
        /// Writes text into the box name unless the user typed there or has just emptied it.
        /// </summary>
        public void Show(string name, string text)
        {
            if (typed.Contains(name) || name == justEmptied || Get(name) == text)
            {
                return;
            }
            texts[name] = text;
            notify(name);
        }

        /// <summary>
        /// Empties every named box and forgets what the user typed.
        /// </summary>
        public void Clear(params string[] names)
        {
            typed.Clear();
            justEmptied = null;
            foreach (string name in names)
            {
                if (Get(name) != "")
                {
                    texts[name] = "";
                    notify(name);
                }
            }
        }
    }
}
