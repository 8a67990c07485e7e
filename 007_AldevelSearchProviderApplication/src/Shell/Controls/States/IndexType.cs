/*
 * Names the kinds of index: unknown, cloud or on-premise.
 */
namespace Aldevel.SearchProvider.Applications.Shell.Controls.States
{
    public enum IndexType
    {
        Unknown = 0,
        Cloud = 0,
        OnPremise = 1
    }
}
