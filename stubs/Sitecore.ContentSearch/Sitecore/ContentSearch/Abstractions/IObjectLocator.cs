// Stand-in for the host's Sitecore.ContentSearch.Abstractions.IObjectLocator: the content search service locator.
namespace Sitecore.ContentSearch.Abstractions
{
    public interface IObjectLocator
    {
        T GetInstance<T>();
    }
}
