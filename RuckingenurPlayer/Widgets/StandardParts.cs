/*
 * Defines an enum of eight named part kinds.
 */
namespace RuckingenurPlayer.Widgets
{
    enum StandardParts
    {
        /// <summary>
        /// Values follow declaration order from 0 (PiezoBuzzer) to 7 (TinPackage), so reordering
        /// changes them.
        /// </summary>
        PiezoBuzzer,
        Antenna,
        BackupBattery,
        TO220,
        Toroid,
        EdgeConnector,
        Oscillator,
        TinPackage
    }
}
