/*
 * Routes a field value typed on screen to the matching string property of whichever menu object is
 * active. SetValue branches on currMenu and SetValueSubMenu branches on subMenu, and each hands
 * the name and value to a per-menu method that matches the name against fixed property names and
 * assigns the raw string. The caller must set currMenu or subMenu before calling. Several names,
 * such as LeadInLengthOrRadiusScreen or RotDegreesScreen, exist on more than one menu, and only
 * the active-menu field decides which object receives them. Names that match no case, and menus
 * with no handler, leave every menu object unchanged, and nothing here parses, trims or
 * range-checks the text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xaml;
using System.Windows.Markup;
using System.IO.Ports;
using Microsoft.Win32;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using NestingLibPort;
using System.Diagnostics.Eventing.Reader;
using System.CodeDom;
using static System.Windows.Forms.UserControl;
using Color = System.Windows.Media.Color;
using Brushes = System.Windows.Media.Brushes;
using Pen = System.Windows.Media.Pen;
using Point = System.Windows.Point;
using System.Drawing.Drawing2D;
using System.Timers;





namespace PlasmaInterconStandalone
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    /// 

    
    public partial class MainWindow : System.Windows.Window
    {


        /// <summary>
        /// Picks the receiving menu only from currMenu, never from varName, so one name can land in
        /// different places. With currMenu at Menu.Line, "RotDegreesScreen" goes to lineMenu; with
        /// currMenu at Menu.Rapid, the same call goes to rapidMenu. Nothing is returned and no
        /// error is raised when no property is set, so a caller cannot tell from here whether the
        /// value was stored.
        /// </summary>
        private void SetValue(string varName, string value)
        {
            switch (currMenu)
            {
                // Main, File, Setup, New, Header, Footer and GroupEnd end in a bare break, so a
                // value sent while one of them is active is dropped without notice.
                case Menu.Main:
                    break;
                case Menu.File:
                    break;
                case Menu.Setup:
                    break;
                case Menu.New:
                    break;
                case Menu.Rapid:
                    // The target object for each routed case, here rapidMenu, must already exist:
                    // assigning a property through a null field throws NullReferenceException.
                    SetValueForRapid(varName, value);
                    break;
                case Menu.Line:
                    SetValueForLine(varName, value);
                    break;
                case Menu.Arc:
                    SetValueForArc(varName, value);
                    break;
                case Menu.CircFrame:
                    SetValueForCircFrame(varName, value);
                    break;
                case Menu.RecFrame:
                    SetValueForRectFrame(varName, value);
                    break;
                case Menu.Header:
                    break;
                case Menu.Footer:
                    break;
                case Menu.Group:
                    SetValueForGroup(varName, value);
                    break;
                case Menu.GroupEnd:
                    break;
                case Menu.Repeat:
                    SetValueForRepeat(varName, value);
                    break;
                case Menu.Rotate:
                    SetValueForRotate(varName, value);
                    break;
                case Menu.Mirror:
                    SetValueForMirror(varName, value);
                    break;
                // Nest is the last routed case; every menu value after it in the switch falls to
                // default.
                case Menu.Nest:
                    SetValueForNest(varName, value);
                    break;
                // Any Menu value not listed above reaches this branch, including values that
                // SetValueSubMenu handles, such as Menu.TriangleRight. A sub-menu value placed in
                // currMenu is therefore ignored here, and those fields are set only through
                // SetValueSubMenu.
                default:
                    break;
            }
        }

        /// <summary>
        /// A separate entry point keyed on subMenu rather than currMenu, so sub-menu fields can be
        /// routed whatever currMenu holds. The two dispatchers never call each other, so the caller
        /// decides which one applies to a given field.
        /// </summary>
        private void SetValueSubMenu(string varName, string value)
        {
            // subMenu is read once for the whole call. A main-menu value such as Menu.Line held in
            // subMenu matches no case here and drops the value.
            switch (subMenu)
            {


                case Menu.TriangleRight:
                    SetValueForTriangleRight(varName, value);
                    break;
                case Menu.TriangleOther:
                    SetValueForTriangleOther(varName, value);
                    break;
                case Menu.TangentLineArc:
                    SetValueForTangentLineArc(varName, value);
                    break;
                case Menu.TangentArcArc:
                    SetValueForTangentArcArc(varName, value);
                    break;
                case Menu.TangentLineArcArc:
                    SetValueForTangentLineArcArc(varName, value);
                    break;
                case Menu.TangentArcArcArc:
                    SetValueForTangentArcArcArc(varName, value);
                    break;
                case Menu.IntersectionLineLine:
                    SetValueForIntersectionLineLine(varName, value);
                    break;
                case Menu.IntersectionLineArc:
                    SetValueForIntersectionLineArc(varName, value);
                    break;
                case Menu.IntersectionArcArc:
                    SetValueForIntersectionArcArc(varName, value);
                    break;
                default:
                    break;
            }

        }




        /// <summary>
        /// Accepts eight names for rapidMenu. The end point, the angle and length, and the rotation
        /// in both degrees-minutes-seconds and decimal-degree form are each stored as separate
        /// strings. This method never converts one form into another, so entering "30" in
        /// RotDecDegreesScreen leaves RotDegreesScreen unchanged.
        /// </summary>
        private void SetValueForRapid(string varName, string value)
        {

          // A C# switch on a string compares ordinally and is case-sensitive, so "rapidendxscreen"
          // matches nothing. A null varName matches no constant and lands in default.
          switch (varName)
            {
                case "RapidEndXScreen":
                    rapidMenu.RapidEndXScreen = value;
                    break;
                case "RapidEndYScreen":
                    rapidMenu.RapidEndYScreen = value;
                    break;
                case "RapidAngScreen":
                    rapidMenu.RapidAngScreen = value;
                    break;
                case "RapidLengthScreen":
                    rapidMenu.RapidLengthScreen = value;
                    break;
                case "RotDegreesScreen":
                    rapidMenu.RotDegreesScreen = value;
                    break;
                case "RotMinutesScreen":
                    rapidMenu.RotMinutesScreen = value;
                    break;
                case "RotSecondsScreen":
                    rapidMenu.RotSecondsScreen = value;
                    break;
                case "RotDecDegreesScreen":
                    rapidMenu.RotDecDegreesScreen = value;
                    break;
                default:
                    break;
            }
        
    }
       



        /// <summary>
        /// Accepts twelve names for lineMenu. The lead-in, lead-out and feedrate names also occur
        /// in the arc, circular-frame and rectangular-frame handlers, and the four rotation names
        /// also occur in the rapid handler. Only currMenu keeps these shared names apart.
        /// </summary>
        private void SetValueForLine(string varName, string value)
        {
            switch (varName)
            {
                case "LineEndXScreen":
                    lineMenu.LineEndXScreen = value;
                    break;
                case "LineEndYScreen":
                    lineMenu.LineEndYScreen = value;
                    break;
                // Angle and length are stored alongside the end coordinates. Nothing here decides
                // which pair defines the line or keeps the two pairs consistent.
                case "LineAngleScreen":
                    lineMenu.LineAngleScreen = value;
                    break;
                case "LineLengthScreen":
                    lineMenu.LineLengthScreen = value;
                    break;
                case "LineConnectRadiusScreen":
                    lineMenu.LineConnectRadiusScreen = value;
                    break;
                case "LeadInLengthOrRadiusScreen":
                    lineMenu.LeadInLengthOrRadiusScreen = value;
                    break;
                case "LeadOutLengthOrRadiusScreen":
                    lineMenu.LeadOutLengthOrRadiusScreen = value;
                    break;
                case "RotDegreesScreen":
                    lineMenu.RotDegreesScreen = value;
                    break;
                case "RotMinutesScreen":
                    lineMenu.RotMinutesScreen = value;
                    break;
                case "RotSecondsScreen":
                    lineMenu.RotSecondsScreen = value;
                    break;
                case "RotDecDegreesScreen":
                    lineMenu.RotDecDegreesScreen = value;
                    break;
                // The percentage is stored as typed, so "110" stays the string "110". No
                // conversion to a number or limit on its range happens in this method.
                case "FeedrateOverridePercentScreen":
                    lineMenu.FeedrateOverridePercentScreen = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Accepts twelve names for arcMenu: midpoint, endpoint, centre, angle, radius and connect
        /// radius, plus the shared lead and feedrate names. Every field is taken independently, so
        /// no combination of them is required or rejected here.
        /// </summary>
        private void SetValueForArc(string varName, string value)
        {
            switch (varName)
            {
                case "ArcMidXScreen":
                    arcMenu.ArcMidXScreen = value;
                    break;
                case "ArcMidYScreen":
                    arcMenu.ArcMidYScreen = value;
                    break;
                case "ArcEndXScreen":
                    arcMenu.ArcEndXScreen = value;
                    break;
                case "ArcEndYScreen":
                    arcMenu.ArcEndYScreen = value;
                    break;
                case "ArcCentXScreen":
                    arcMenu.ArcCentXScreen = value;
                    break;
                case "ArcCentYScreen":
                    arcMenu.ArcCentYScreen = value;
                    break;
                case "ArcAngleScreen":
                    arcMenu.ArcAngleScreen = value;
                    break;
                case "ArcRadScreen":
                    arcMenu.ArcRadScreen = value;
                    break;
                // ArcConnRadScreen is the arc menu's own name. The line menu uses
                // LineConnectRadiusScreen for its connect radius, so sending
                // "LineConnectRadiusScreen" while the arc menu is active does nothing.
                case "ArcConnRadScreen":
                    arcMenu.ArcConnRadScreen = value;
                    break;
                case "LeadInLengthOrRadiusScreen":
                    arcMenu.LeadInLengthOrRadiusScreen = value;
                    break;
                case "LeadOutLengthOrRadiusScreen":
                    arcMenu.LeadOutLengthOrRadiusScreen = value;
                    break;
                case "FeedrateOverridePercentScreen":
                    arcMenu.FeedrateOverridePercentScreen = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Accepts six names for circMenu. The size is entered as a diameter and stored unchanged;
        /// no halving into a radius happens here.
        /// </summary>
        private void SetValueForCircFrame(string varName, string value)
        {
            switch (varName)
            {
                case "CircFrameCentPosXScreen":
                    circMenu.CircFrameCentPosXScreen = value;
                    break;
                case "CircFrameCentPosYScreen":
                    circMenu.CircFrameCentPosYScreen = value;
                    break;
                case "CircFrameDiaScreen":
                    circMenu.CircFrameDiaScreen = value;
                    break;
                case "LeadInLengthOrRadiusScreen":
                    circMenu.LeadInLengthOrRadiusScreen = value;
                    break;
                case "LeadOutLengthOrRadiusScreen":
                    circMenu.LeadOutLengthOrRadiusScreen = value;
                    break;
                case "FeedrateOverridePercentScreen":
                    circMenu.FeedrateOverridePercentScreen = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Accepts eight names for recMenu: position, length, width, corner radius, and the shared
        /// lead-in, lead-out and feedrate names. A corner radius larger than half the length or
        /// width is not checked at this point.
        /// </summary>
        private void SetValueForRectFrame(string varName, string value)
        {
            switch (varName)
            {
                case "RecFramePosXScreen":
                    recMenu.RecFramePosXScreen = value;
                    break;
                case "RecFramePosYScreen":
                    recMenu.RecFramePosYScreen = value;
                    break;
                case "RecFrameLengthScreen":
                    recMenu.RecFrameLengthScreen = value;
                    break;
                case "RecFrameWidthScreen":
                    recMenu.RecFrameWidthScreen = value;
                    break;
                case "RecFrameCornRadScreen":
                    recMenu.RecFrameCornRadScreen = value;
                    break;
                case "LeadInLengthOrRadiusScreen":
                    recMenu.LeadInLengthOrRadiusScreen = value;
                    break;
                case "LeadOutLengthOrRadiusScreen":
                    recMenu.LeadOutLengthOrRadiusScreen = value;
                    break;
                case "FeedrateOverridePercentScreen":
                    recMenu.FeedrateOverridePercentScreen = value;
                    break;
                default:
                    break;
            }
        }

        // Define methods to set values for each menu based on variable name
        private void SetValueForGroup(string varName, string value)
        {
            // Only the lead-in radius of the first event and the lead-out radius of the last event
            // can be set for a group. Any other name, including the shared
            // LeadInLengthOrRadiusScreen, is ignored while the group menu is active.
            switch (varName)
            {
                case "FirstEventLeadInRadiusScreen":
                    groupMenu.FirstEventLeadInRadiusScreen = value;
                    break;
                case "LastEventLeadOutRadiusScreen":
                    groupMenu.LastEventLeadOutRadiusScreen = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the X and Y increments and the rotation increment for a repeat as separate
        /// strings. Zero or empty text passes through unchanged.
        /// </summary>
        private void SetValueForRepeat(string varName, string value)
        {
            switch (varName)
            {
                case "IncrementXScreen":
                    repeatMenu.IncrementXScreen = value;
                    break;
                case "IncrementYScreen":
                    repeatMenu.IncrementYScreen = value;
                    break;
                case "RotIncrementScreen":
                    repeatMenu.RotIncrementScreen = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the centre point and the start angle, increment and end angle of a rotation
        /// independently. Nothing here checks that the increment is non-zero or that it moves from
        /// the start angle toward the end angle, so any such rule must come from whatever reads
        /// rotateMenu.
        /// </summary>
        private void SetValueForRotate(string varName, string value)
        {
            switch (varName)
            {
                case "CenterXScreen":
                    rotateMenu.CenterXScreen = value;
                    break;
                case "CenterYScreen":
                    rotateMenu.CenterYScreen = value;
                    break;
                case "StartAngleScreen":
                    rotateMenu.StartAngleScreen = value;
                    break;
                case "AngleIncrementScreen":
                    rotateMenu.AngleIncrementScreen = value;
                    break;
                case "EndAngleScreen":
                    rotateMenu.EndAngleScreen = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Names here are unprefixed, such as AngleScreen and XOffsetScreen, so they match only in
        /// this handler. The rotate and triangle menus use names like StartAngleScreen and
        /// BAngleScreen instead.
        /// </summary>
        private void SetValueForMirror(string varName, string value)
        {
            switch (varName)
            {
                case "XOffsetScreen":
                    mirrorMenu.XOffsetScreen = value;
                    break;
                case "YOffsetScreen":
                    mirrorMenu.YOffsetScreen = value;
                    break;
                case "AngleScreen":
                    mirrorMenu.AngleScreen = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the two sheet dimensions are set through this path. Both arrive as raw text, so a
        /// value such as "1220.5" is stored exactly as typed.
        /// </summary>
        private void SetValueForNest(string varName, string value)
        {
            switch (varName)
            {
                case "SheetLengthScreen":
                    nestMenu.SheetLengthScreen = value;
                    break;
                case "SheetWidthScreen":
                    nestMenu.SheetWidthScreen = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Accepts eleven names for triRightMenu. Unlike SetValueForTriangleOther it lists no
        /// AAngleScreen case, so that name sent while subMenu is Menu.TriangleRight changes
        /// nothing.
        /// </summary>
        private void SetValueForTriangleRight(string varName, string value)
        {
            switch (varName)
            {
                case "AXValueScreen":
                    triRightMenu.AXValueScreen = value;
                    break;
                case "AYValueScreen":
                    triRightMenu.AYValueScreen = value;
                    break;
                case "BXValueScreen":
                    triRightMenu.BXValueScreen = value;
                    break;
                case "BYValueScreen":
                    triRightMenu.BYValueScreen = value;
                    break;
                case "BAngleScreen":
                    triRightMenu.BAngleScreen = value;
                    break;
                case "CXValueScreen":
                    triRightMenu.CXValueScreen = value;
                    break;
                case "CYValueScreen":
                    triRightMenu.CYValueScreen = value;
                    break;
                case "CAngleScreen":
                    triRightMenu.CAngleScreen = value;
                    break;
                // Side lengths are stored beside the vertex coordinates and angles. This method
                // does not derive one from another or check that they agree.
                case "LengthABScreen":
                    triRightMenu.LengthABScreen = value;
                    break;
                case "LengthBCScreen":
                    triRightMenu.LengthBCScreen = value;
                    break;
                case "LengthCAScreen":
                    triRightMenu.LengthCAScreen = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Accepts twelve names for triOtherMenu, the full set of three vertex coordinates, three
        /// angles and three side lengths. The names are identical to the right-triangle set, so
        /// subMenu alone decides which of the two objects is written.
        /// </summary>
        private void SetValueForTriangleOther(string varName, string value)
        {
            switch (varName)
            {
                case "AXValueScreen":
                    triOtherMenu.AXValueScreen = value;
                    break;
                case "AYValueScreen":
                    triOtherMenu.AYValueScreen = value;
                    break;
                case "AAngleScreen":
                    triOtherMenu.AAngleScreen = value;
                    break;
                case "BXValueScreen":
                    triOtherMenu.BXValueScreen = value;
                    break;
                case "BYValueScreen":
                    triOtherMenu.BYValueScreen = value;
                    break;
                case "BAngleScreen":
                    triOtherMenu.BAngleScreen = value;
                    break;
                case "CXValueScreen":
                    triOtherMenu.CXValueScreen = value;
                    break;
                case "CYValueScreen":
                    triOtherMenu.CYValueScreen = value;
                    break;
                case "CAngleScreen":
                    triOtherMenu.CAngleScreen = value;
                    break;
                case "LengthABScreen":
                    triOtherMenu.LengthABScreen = value;
                    break;
                case "LengthBCScreen":
                    triOtherMenu.LengthBCScreen = value;
                    break;
                case "LengthCAScreen":
                    triOtherMenu.LengthCAScreen = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the line point, circle centre and radius on tanLineArcMenu. A radius of zero or a
        /// negative number is stored without complaint.
        /// </summary>
        private void SetValueForTangentLineArc(string varName, string value)
        {
            switch (varName)
            {
                case "LineXScreen":
                    tanLineArcMenu.LineXScreen = value;
                    break;
                case "LineYScreen":
                    tanLineArcMenu.LineYScreen = value;
                    break;
                case "CircleXScreen":
                    tanLineArcMenu.CircleXScreen = value;
                    break;
                case "CircleYScreen":
                    tanLineArcMenu.CircleYScreen = value;
                    break;
                case "RadiusScreen":
                    tanLineArcMenu.RadiusScreen = value;
                    break;
                case "TanXScreen":
                    
                    break;
                case "TanYScreen":
                    
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the centre and radius of two circles on tanArcArcMenu. Circle 1 and circle 2 go to
        /// separate properties, so swapping the names swaps which circle receives the value.
        /// </summary>
        private void SetValueForTangentArcArc(string varName, string value)
        {
            switch (varName)
            {
                case "Circle1XScreen":
                    tanArcArcMenu.Circle1XScreen = value;
                    break;
                case "Circle1YScreen":
                    tanArcArcMenu.Circle1YScreen = value;
                    break;
                case "Circle1RadiusScreen":
                    tanArcArcMenu.Circle1RadiusScreen = value;
                    break;
                case "Circle2XScreen":
                    tanArcArcMenu.Circle2XScreen = value;
                    break;
                case "Circle2YScreen":
                    tanArcArcMenu.Circle2YScreen = value;
                    break;
                case "Circle2RadiusScreen":
                    tanArcArcMenu.Circle2RadiusScreen = value;
                    break;
                case "TanXScreen": 
                    break;
                case "TanYScreen":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Uses the same six circle names as the arc-arc handler but writes to tanLineArcArcMenu.
        /// With subMenu at Menu.TangentLineArcArc, "Circle1XScreen" never reaches tanArcArcMenu, so
        /// each tangent mode keeps its own copy of the circle data.
        /// </summary>
        private void SetValueForTangentLineArcArc(string varName, string value)
        {
            switch (varName)
            {
                case "Circle1XScreen":
                    tanLineArcArcMenu.Circle1XScreen = value;
                    break;
                case "Circle1YScreen":
                    tanLineArcArcMenu.Circle1YScreen = value;
                    break;
                case "Circle1RadiusScreen":
                    tanLineArcArcMenu.Circle1RadiusScreen = value;
                    break;
                case "Circle2XScreen":
                    tanLineArcArcMenu.Circle2XScreen = value;
                    break;
                case "Circle2YScreen":
                    tanLineArcArcMenu.Circle2YScreen = value;
                    break;
                case "Circle2RadiusScreen":
                    tanLineArcArcMenu.Circle2RadiusScreen = value;
                    break;
                case "Tan1XScreen":
                    break;
                case "Tan1YScreen":
                    break;
                case "Tan2XScreen":
                    break;
                case "Tan2YScreen":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes to tanArcArcArcMenu using the same two-circle names as the other tangent
        /// handlers, plus Circle3YScreen and Circle3RadiusScreen for the third circle. Values are
        /// stored as raw strings and nothing checks that the circles are distinct.
        /// </summary>
        private void SetValueForTangentArcArcArc(string varName, string value)
        {
            switch (varName)
            {
                case "Circle1XScreen":
                    tanArcArcArcMenu.Circle1XScreen = value;
                    break;
                case "Circle1YScreen":
                    tanArcArcArcMenu.Circle1YScreen = value;
                    break;
                case "Circle1RadiusScreen":
                    tanArcArcArcMenu.Circle1RadiusScreen = value;
                    break;
                case "Circle2XScreen":
                    tanArcArcArcMenu.Circle2XScreen = value;
                    break;
                case "Circle2YScreen":
                    tanArcArcArcMenu.Circle2YScreen = value;
                    break;
                case "Circle2RadiusScreen":
                    tanArcArcArcMenu.Circle2RadiusScreen = value;
                    break;
                case "Circle3YScreen":
                    tanArcArcArcMenu.Circle3YScreen = value;
                    break;
                case "Circle3RadiusScreen":
                    tanArcArcArcMenu.Circle3RadiusScreen = value;
                    break;
                case "Tan1XScreen":
                    break;
                case "Tan1YScreen":
                    break;
                case "Tan2XScreen":
                    break;
                case "Tan2YScreen":
                    break;
                default:
                    break;
            }
        }























    }
}
