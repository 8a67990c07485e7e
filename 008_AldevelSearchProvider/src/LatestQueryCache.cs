using System.Collections;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Keeps the results of the latest query only, keyed by the query's hash, so that enumerating a
  /// query again right after it ran does not send it again.
  /// </summary>
  public class LatestQueryCache
  {
    private readonly object m_Lock = new object();
    private int m_QueryHash;
    private IEnumerable m_QueryResults;

    /// <summary>
    /// Returns the results stored for this hash, or null when the latest query had another hash.
    /// </summary>
    public IEnumerable GetCachedQueryResults(int p_QueryHash)
    {
      lock (m_Lock)
      {
        return m_QueryResults != null && m_QueryHash == p_QueryHash ? m_QueryResults : null;
      }
    }

    public void SetQueryResults(int p_QueryHash, IEnumerable p_QueryResults)
    {
      lock (m_Lock)
      {
        m_QueryHash = p_QueryHash;
        m_QueryResults = p_QueryResults;
      }
    }
  }
}
