/*
 * Names four shutdown or session actions with fixed numeric values.
 */
namespace MacroRecorder
{
    public enum ShutdownType
    {
        /// <summary>
        /// Numbering starts at one, so the default value zero matches no member.
        /// </summary>
        ShutDown = 1,
        Reboot = 2,
        LogOff = 3,
        Lock = 4
    }
}
