// Stand-in for the host's Sitecore.ContentSearch.Linq.SearchHit: one result of GetResults with its score.
namespace Sitecore.ContentSearch.Linq
{
  public class SearchHit<TSource>
  {
    public SearchHit(double score, TSource document)
    {
      Score = score;
      Document = document;
    }

    public double Score { get; private set; }

    public TSource Document { get; private set; }
  }
}
