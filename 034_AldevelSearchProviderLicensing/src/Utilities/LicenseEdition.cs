/*
 * Names four license editions; with no explicit values, Free is 0 and Trial is 3.
 */
namespace Aldevel.SearchProvider.Licensing.Utilities
{
    public enum LicenseEdition
    {
        Free,
        Enterprise,
        Pro,
        Trial
    }
}
