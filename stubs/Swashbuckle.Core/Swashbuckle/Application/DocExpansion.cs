// Stand-in for Swashbuckle's Swashbuckle.Application.DocExpansion: how far the UI page unfolds the operations.
namespace Swashbuckle.Application
{
    public enum DocExpansion
    {
        None,
        List,
        Full
    }
}
