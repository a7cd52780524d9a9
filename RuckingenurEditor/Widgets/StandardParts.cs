/*
 * Lists the standard part images a widget can choose from.
 */
namespace RuckingenurEditor.Widgets
{
    enum StandardParts { PiezoBuzzer, Antenna, BackupBattery, TO220, Toroid, EdgeConnector, Oscillator, TinPackage };
}
