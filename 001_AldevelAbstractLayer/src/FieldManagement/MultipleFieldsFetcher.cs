using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.AbstractLayer.FieldManagement;

namespace Aldevel.AbstractLayer.FieldManagement
{
  /// <summary>
  /// This file fetcher will consider multiple fetchers as if they were one.
  /// It will iterate over them to create a list of possible fields.
  /// </summary>
  public class MultipleFieldsFetcher : IFieldFetcher
  {
    /// <summary>
    /// This keeps the caller's sequence by reference, and it is enumerated again on every
    /// ListFieldInformation call. A lazily built sequence is therefore re-evaluated each time.
    /// </summary>
    private readonly IEnumerable<IFieldFetcher> m_FieldFetchers;
    /// <summary>
    /// This may be null, meaning nothing is excluded.
    /// </summary>
    private readonly IFieldFetcher m_ExclusionFieldFetcher;

    /// <summary>
    /// Initializes a new instance of the <see cref="MultipleFieldsFetcher"/> class.
    /// </summary>
    public MultipleFieldsFetcher(IEnumerable<IFieldFetcher> p_FieldFetchers) : this(p_FieldFetchers, null)
    {
    }

    public MultipleFieldsFetcher(IEnumerable<IFieldFetcher> p_FieldFetchers, IFieldFetcher p_ExclusionFieldFetcher)
    {
      // Only the sequence itself is checked. Null elements inside it are not checked here, and
      // would throw when the listing reaches them.
      Precondition.NotNull(p_FieldFetchers, () => () => p_FieldFetchers);

      m_FieldFetchers = p_FieldFetchers;
      m_ExclusionFieldFetcher = p_ExclusionFieldFetcher;
    }    

    /// <summary>
    /// Return a list of possible fields information. This method is not allowed to return null.
    /// </summary>
    /// <returns><see cref="FieldInformation"/> list computed in this call.</returns>
    public IEnumerable<FieldInformation> ListFieldInformation()
    {
      
      // Because this method is an iterator, none of its body runs until the result is enumerated.
      // The exclusion fetcher is queried again on every enumeration.
      bool checkExcludedFields = false;
      HashSet<string> excludedFieldNames = null;
      if (m_ExclusionFieldFetcher != null)
      {
        // Create a HashSet since We'll need to access this structure a lot.
        excludedFieldNames = new HashSet<string>(m_ExclusionFieldFetcher.ListFieldInformation().Select(field => field.OriginalFieldName));

        // This check is to speed up the filtering process. There is no need to constantly query all fields until we know there is someting to exclude.
        checkExcludedFields = excludedFieldNames.Any();
      }

      // Fields are yielded in fetcher order, with no de-duplication across fetchers. For example,
      // fetchers {ID, Name} and {Name, Path} with exclusion {Path} yield ID, Name, Name.
      foreach (var fieldFetcher in m_FieldFetchers)
      {
        IEnumerable<FieldInformation> fetchedFields = fieldFetcher.ListFieldInformation();

        // A fetcher that returns null is skipped rather than failing the whole listing.
        if (fetchedFields != null)
        {
          foreach (var field in fetchedFields)
          {
            // The exclusion match is ordinal and case-sensitive on OriginalFieldName. When the
            // exclusion set is empty or absent, the short-circuit skips the lookup entirely.
            if (!checkExcludedFields || !excludedFieldNames.Contains(field.OriginalFieldName))
            {
              yield return field;
            }
          }
        }
      }
    }
  }
}
