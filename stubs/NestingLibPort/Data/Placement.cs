// Stand-in for the nesting library's placement result: where one copy of a part goes on the sheet.
namespace NestingLibPort.Data
{
    /// <summary>
    /// Where one copy of a part goes on the sheet: the part's outline is turned by
    /// <see cref="Rotation"/> degrees counter-clockwise about the origin and then moved by
    /// (<see cref="TranslateX"/>, <see cref="TranslateY"/>).
    /// </summary>
    public class Placement
    {
        /// <summary>
        /// The index of the part in the list given to the placer.
        /// </summary>
        public int PartIndex { get; set; }

        /// <summary>
        /// The turn about the origin, in degrees counter-clockwise.
        /// </summary>
        public double Rotation { get; set; }

        /// <summary>
        /// The move along X after the turn.
        /// </summary>
        public double TranslateX { get; set; }

        /// <summary>
        /// The move along Y after the turn.
        /// </summary>
        public double TranslateY { get; set; }
    }
}
