using System;

namespace PlasmaInterconStandalone
{
    /// <summary>
    /// The program's shared enums and their conversions to and from text.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The message shown to the user for an import error.
        /// </summary>
        public static string ToFriendlyString(this Constants.Errors error)
        {
            switch (error)
            {
                case Errors.DXFEmptyFile:
                    return "The DXF file holds nothing that can be imported.";
                case Errors.DXFBadXML:
                    return "The DXF file could not be read.";
                default:
                    return "No error.";
            }
        }

        /// <summary>
        /// The lead type as it is written to the startup file; StringToLeadType reads it back.
        /// </summary>
        public static string ToFriendlyString(this Constants.LeadType leadType)
        {
            return leadType.ToString();
        }

        /// <summary>
        /// Reads a lead type written by ToFriendlyString; anything else is None.
        /// </summary>
        public static Constants.LeadType StringToLeadType(string value)
        {
            return Enum.TryParse(value, true, out LeadType leadType) ? leadType : LeadType.None;
        }

        /// <summary>
        /// Reads a direction written with ToString; anything else is None.
        /// </summary>
        public static Constants.Direction StringToDirection(string value)
        {
            return Enum.TryParse(value, true, out Direction direction) ? direction : Direction.None;
        }

        /// <summary>
        /// The direction of a cut or a lead.
        /// </summary>
        public enum Direction
        {
            None,
            CW,
            CCW,
            Inside,
            Off
        }

        /// <summary>
        /// The errors an import reports.
        /// </summary>
        public enum Errors
        {
            NoError,
            DXFEmptyFile,
            DXFBadXML
        }

        /// <summary>
        /// Which side of the drawn line a frame is cut on, or Marking for a mark only.
        /// </summary>
        public enum FrameTypes
        {
            Outside,
            Inside,
            Center,
            Marking
        }

        /// <summary>
        /// Which events a group's settings apply to.
        /// </summary>
        public enum GroupApplications
        {
            All,
            GeneralGroups,
            Frames,
            DXFSVGImport
        }

        /// <summary>
        /// The shape of a lead-in or lead-out.
        /// </summary>
        public enum LeadType
        {
            None,
            Arc,
            Tangential,
            Perpendicular
        }

        /// <summary>
        /// The point of a rectangle frame that its position gives.
        /// </summary>
        public enum PositionTypes
        {
            Center,
            UpperLeft,
            UpperRight,
            LowerLeft,
            LowerRight
        }
    }
}
