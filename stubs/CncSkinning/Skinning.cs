// Stand-in for the CNC control software's skinning API: the handle a program uses to talk to a running control.
namespace CncSkinning
{
    /// <summary>
    /// A connection to the CNC control. This stand-in acts as if a control were running,
    /// but it never talks to one.
    /// </summary>
    public partial class Skinning
    {
        /// <summary>
        /// Reports on the control system, such as which licence tier it has.
        /// </summary>
        public Sys system;

        /// <summary>
        /// Hands job files to the control.
        /// </summary>
        public Job job;

        /// <summary>
        /// The stand-in machine's machine position: X, Y, Z and A. It starts at zero, and
        /// nothing moves it, as no machine is attached.
        /// </summary>
        private readonly double[] machinePosition = new double[4];

        /// <summary>
        /// Creates the connection, with its <see cref="system"/> and <see cref="job"/> parts.
        /// </summary>
        public Skinning()
        {
            system = new Sys();
            job = new Job();
        }

        /// <summary>
        /// Tells whether the connection to the control is up. This stand-in always returns
        /// true, as if a control were running.
        /// </summary>
        /// <returns>Always true.</returns>
        public bool IsConstructed()
        {
            return true;
        }

        /// <summary>
        /// Reads the machine position of the X, Y, Z and A axes, in that order.
        /// </summary>
        /// <returns>A new array of the four positions.</returns>
        public double[] GetMachinePosition()
        {
            return (double[])machinePosition.Clone();
        }
    }
}
