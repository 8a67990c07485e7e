// Stand-in for the host's Sitecore.Analytics.Tracking.ICurrentPageContext: the page of the current request.
namespace Sitecore.Analytics.Tracking
{
  public interface ICurrentPageContext : IPageContext
  {
    bool IsCancelled { get; }

    /// <summary>The page is not stored as a page view of the interaction.</summary>
    void Cancel();
  }
}
