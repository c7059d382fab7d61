// Stand-in for the CNC control software's skinning API: the job part, which loads a job file into the control.
namespace CncSkinning
{
    public partial class Skinning
    {
        /// <summary>
        /// The job part of the connection to the control.
        /// </summary>
        public class Job
        {
            /// <summary>
            /// Would load a job file into the control. This stand-in takes the file and the
            /// control's folder and does nothing more.
            /// </summary>
            /// <param name="jobFile">The job file, relative to <paramref name="cncPath"/>.</param>
            /// <param name="cncPath">The control's install folder.</param>
            public void Load(string jobFile, string cncPath)
            {
            }
        }
    }
}
