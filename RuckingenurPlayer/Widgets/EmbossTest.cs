
namespace RuckingenurPlayer.Widgets
{
    /// <summary>
    /// Values are implicit, so reordering or inserting members renumbers every later icon.
    /// </summary>
    enum StandardIcons
    {
        UnmarkedChip,
        CompanyAD, CompanyGE, CompanyI, CompanyMC, CompanyNXP, CompanyTI, CompanyZ,
        Biohazard
    }
    /// <summary>
    /// Members are implicitly numbered from zero in listed order.
    /// </summary>
    enum StandardParts
    {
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
