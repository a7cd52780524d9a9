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
}
