using System.Collections.Generic;
using System.Linq;
using Aldevel.AdminService.AdminService;
using Aldevel.Framework.CNL;
using Aldevel.Framework.TopResults;

namespace Aldevel.AbstractLayer.TopResults
{
  /// <summary>
  /// Implementation of <see cref="ICommonTopResultHasher" />.
  /// </summary>
  public class CommonTopResultHasher : ICommonTopResultHasher
  {
    /// <summary>
    /// Seed and multiplier of every hash below; changing either changes all hashes, which is
    /// acceptable only because hashes are compared within one run.
    /// </summary>
    private const int HASH_CODE_INITIAL_VALUE = 37;
    private const int HASH_CODE_MULTIPLIER_VALUE = 397;

    /// <summary>
    /// Computes a hash code for a specified CES top result.
    /// </summary>
    /// <param name="p_CesTopResult">The CES top result.</param>
    /// <returns>A hash code.</returns>
    public int GetHashCode(TopResultEntry p_CesTopResult)
    {
      Precondition.NotNull(() => p_CesTopResult);
      return GetCommonTopResultDataFromCesTopResult(p_CesTopResult).GetHashCode();
    }

    /// <summary>
    /// Computes a hash code for a specified list of CES top results.
    /// </summary>
    /// <param name="p_CesTopResults">The CES top results.</param>
    /// <returns>A hash code.</returns>
    public int GetHashCode(IEnumerable<TopResultEntry> p_CesTopResults)
    {
      Precondition.NotNull(() => p_CesTopResults);
      // false: the list hash does not mix in the element type, unlike the queries and documents
      // lists inside CommonTopResult.
      return ComputeGenericListHashCode(p_CesTopResults.Select(GetCommonTopResultDataFromCesTopResult), false);
    }

    /// <summary>
    /// Computes a hash code for a specified Sitecore top result.
    /// </summary>
    /// <param name="p_SitecoreTopResult">The Sitecore top result.</param>
    /// <returns>A hash code.</returns>
    public int GetHashCode(TopResultItem p_SitecoreTopResult)
    {
      Precondition.NotNull(() => p_SitecoreTopResult);
      return GetCommonTopResultDataFromSitecoreTopResult(p_SitecoreTopResult).GetHashCode();
    }

    /// <summary>
    /// Computes a hash code for a specified list of Sitecore top results.
    /// </summary>
    /// <param name="p_SitecoreTopResults">The Sitecore top results.</param>
    /// <returns>A hash code.</returns>
    public int GetHashCode(IEnumerable<TopResultItem> p_SitecoreTopResults)
    {
      Precondition.NotNull(() => p_SitecoreTopResults);
      return ComputeGenericListHashCode(p_SitecoreTopResults.Select(GetCommonTopResultDataFromSitecoreTopResult), false);
    }

    private CommonTopResult GetCommonTopResultDataFromSitecoreTopResult(TopResultItem p_SitecoreTopResult)
    {
      // Only queries and document collection, source and URI take part; rank, Enabled and
      // BypassCollection do not, so differences there are not detected.
      return new CommonTopResult
        {
          Queries = p_SitecoreTopResult.Queries.Select(query => new CommonTopResultQuery { Query = query }),
          Documents = p_SitecoreTopResult.DocumentItems.Select(documentItem => new CommonTopResultDocument { CollectionName = documentItem.CollectionName, SourceName = documentItem.SourceName, Uri = documentItem.Uri })
        };
    }

    private CommonTopResult GetCommonTopResultDataFromCesTopResult(TopResultEntry p_CesTopResult)
    {
      // Null lists hash as empty lists, so a server entry without queries or documents hashes like
      // one with empty lists.
      IEnumerable<CommonTopResultQuery> queries = Enumerable.Empty<CommonTopResultQuery>();
      if (p_CesTopResult.Queries != null)
      {
        queries = p_CesTopResult.Queries.Select(query => new CommonTopResultQuery { Query = query.Query });
      }
      IEnumerable<CommonTopResultDocument> documents = Enumerable.Empty<CommonTopResultDocument>();
      if (p_CesTopResult.Documents != null)
      {
        documents = p_CesTopResult.Documents.Select(document => new CommonTopResultDocument { CollectionName = document.CollectionName, SourceName = document.SourceName, Uri = document.Uri });
      }
      return new CommonTopResult { Queries = queries, Documents = documents };
    }

    private static int ComputeGenericListHashCode<T>(IEnumerable<T> p_Items, bool p_IncludeTypeInHashCode) where T : class
    {
      // Arithmetic wraps on overflow as long as the project does not enable checked arithmetic;
      // the order of items changes the result.
      int hashCode = HASH_CODE_INITIAL_VALUE;
      if (p_IncludeTypeInHashCode)
      {
        hashCode *= HASH_CODE_MULTIPLIER_VALUE;
        hashCode += ComputeStringHashCode(typeof(T).FullName);
      }
      if (p_Items != null)
      {
        foreach (T item in p_Items)
        {
          hashCode *= HASH_CODE_MULTIPLIER_VALUE;
          // A null item adds 0 but still shifts the hash by one multiply, so [null] and [] differ.
          hashCode += item != null ? item.GetHashCode() : 0;
        }
      }
      return hashCode;
    }

    private static int ComputeStringHashCode(string p_Value)
    {
      // A hash function combining other hash functions wouldn't be interesting or efficient.
      // Also, .NET string's implementation could change at any time, without warnings.
      // So we must reuse our own implementation.
      int hashCode = HASH_CODE_INITIAL_VALUE;
      // Own string hash, stable across runtimes, unlike string.GetHashCode; e.g. "a" gives 37 *
      // 397 + 97 = 14786.
      foreach (char c in p_Value)
      {
        hashCode *= HASH_CODE_MULTIPLIER_VALUE;
        hashCode += c;
      }
      return hashCode;
    }

    private class CommonTopResult
    {
      public IEnumerable<CommonTopResultQuery> Queries { get; set; }

      public IEnumerable<CommonTopResultDocument> Documents { get; set; }

      public override int GetHashCode()
      {
        // unchecked is needed here because both operands are constants and the compiler would
        // otherwise check the product.
        int hashCode = unchecked(HASH_CODE_INITIAL_VALUE * HASH_CODE_MULTIPLIER_VALUE) + ComputeGenericListHashCode(Queries, true);
        return hashCode * HASH_CODE_MULTIPLIER_VALUE + ComputeGenericListHashCode(Documents, true);
      }
    }

    private class CommonTopResultQuery
    {
      public string Query { get; set; }

      public override int GetHashCode()
      {
        // A null query hashes like one whose string hash is 0, which an empty string never gives
        // (it hashes to 37).
        return unchecked(HASH_CODE_INITIAL_VALUE * HASH_CODE_MULTIPLIER_VALUE) + (Query != null ? ComputeStringHashCode(Query) : 0);
      }
    }

    private class CommonTopResultDocument
    {
      public string CollectionName { get; set; }

      public string SourceName { get; set; }

      public string Uri { get; set; }

      public override int GetHashCode()
      {
        // Fields are chained in a fixed order, so swapping CollectionName and SourceName values
        // changes the hash.
        int hashCode = unchecked(HASH_CODE_INITIAL_VALUE * HASH_CODE_MULTIPLIER_VALUE) + (CollectionName != null ? ComputeStringHashCode(CollectionName) : 0);
        hashCode = hashCode * HASH_CODE_MULTIPLIER_VALUE + (SourceName != null ? ComputeStringHashCode(SourceName) : 0);
        hashCode = hashCode * HASH_CODE_MULTIPLIER_VALUE + (Uri != null ? ComputeStringHashCode(Uri) : 0);
        return hashCode;
      }
    }
  }
}
