/*
 * Lists the standard icon images a widget can choose from.
 */
namespace RuckingenurEditor.Widgets
{
    enum StandardIcons { UnmarkedChip, CompanyAD, CompanyGE, CompanyI, CompanyMC, CompanyNXP, CompanyTI, CompanyZ, Biohazard };
}
