// Stand-in for the CNC control software's skinning API: the system part, which reports the licence tier.
namespace CncSkinning
{
    public partial class Skinning
    {
        /// <summary>
        /// The system part of the connection to the control.
        /// </summary>
        public class Sys
        {
            /// <summary>
            /// The licence tiers the control can have. They start at 1, so a value left at default
            /// is none of them.
            /// </summary>
            public enum UnlockVersions
            {
                /// <summary>The free tier.</summary>
                Free = 1,

                /// <summary>The pro tier.</summary>
                Pro = 2,

                /// <summary>The ultimate tier.</summary>
                Ultimate = 3
            }

            /// <summary>
            /// Would write the control's licence tier into <paramref name="unlock"/>. This
            /// stand-in grants no licence: it leaves the value it is given as it is.
            /// </summary>
            /// <param name="unlock">The tier; left unchanged.</param>
            public void GetUnlockVersion(ref UnlockVersions unlock)
            {
            }
        }
    }
}
