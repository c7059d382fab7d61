using System;
using System.Globalization;
using System.Windows.Data;

namespace PlasmaInterconStandalone.View.EventList
{
    /// <summary>
    /// The text of an event list row: the event's Text, or, for an event that has none (the end of
    /// program, events read from files or imports), the name of its kind. Values: Text, Type,
    /// GroupName.
    /// </summary>
    public class EventTextConverter : IMultiValueConverter
    {
        /// <summary>
        /// Gives the row text from the event's Text, Type and GroupName.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length > 0 && values[0] is string text && text.Length > 0)
            {
                return text;
            }
            string groupName = values.Length > 2 ? values[2] as string : null;
            if (values.Length > 1 && values[1] is Data.Shape type)
            {
                switch (type)
                {
                    case Data.Shape.Header:
                        return "Header";
                    case Data.Shape.Rapid:
                        return "Rapid";
                    case Data.Shape.Line:
                        return "Line";
                    case Data.Shape.Arc:
                        return "Arc";
                    case Data.Shape.Circ:
                        return "Circular Frame";
                    case Data.Shape.Rect:
                        return "Rect. Frame";
                    case Data.Shape.Bezier:
                        return "Bezier";
                    case Data.Shape.Group:
                        return ("Group " + groupName).Trim();
                    case Data.Shape.GroupEnd:
                        return ("End Group " + groupName).Trim();
                    case Data.Shape.Repeat:
                        return "Repeat";
                    case Data.Shape.Rotate:
                        return "Rotate";
                    case Data.Shape.Mirror:
                        return "Mirror";
                    case Data.Shape.Nest:
                        return "Nest";
                    case Data.Shape.Unmodifiable:
                        return "Unmodifiable";
                    case Data.Shape.EndProg:
                        return "End of Program";
                }
            }
            return "";
        }

        /// <summary>
        /// The list only shows the text, so nothing is converted back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
