// Stand-in for the licence key (dongle) interface: tells whether a hardware licence key is plugged in.
namespace CLI
{
    /// <summary>
    /// Checks for a hardware licence key. With this stand-in no key is ever attached.
    /// </summary>
    public class KeylokInterface
    {
        /// <summary>
        /// Tells whether a licence key is attached.
        /// </summary>
        /// <returns>Always false: no key is ever attached.</returns>
        public bool IsKeylokKeyAttached()
        {
            return false;
        }
    }
}
