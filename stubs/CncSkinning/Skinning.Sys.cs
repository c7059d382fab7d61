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
            /// The licence tiers the control can have.
            /// </summary>
            public enum UnlockVersions
            {
                /// <summary>The free tier.</summary>
                Free,

                /// <summary>The pro tier.</summary>
                Pro,

                /// <summary>The ultimate tier.</summary>
                Ultimate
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
