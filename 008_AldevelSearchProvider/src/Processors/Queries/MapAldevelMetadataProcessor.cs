using Aldevel.Framework;
using Sitecore.ContentSearch.SearchTypes;
using CNL = Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Processors.Queries
{
  /// <summary>
  /// Processor to map virtual field to results.
  /// </summary>
  public class MapAldevelMetadataProcessor : AbstractMapLinqQueryResultProcessor<SearchResultItem>
  {
    #region Public methods

    /// <summary>
    /// Processes the result once it is known to be a search result item.
    /// </summary>
    /// <param name="p_TypedResult">The linq result.</param>
    /// <param name="p_Args">The query linq result pipeline arguments.</param>
    protected override void OnProcess(SearchResultItem p_TypedResult, Pipelines.AldevelMapLinqQueryResultArgs p_Args)
    {
      CNL.Precondition.NotNull(p_TypedResult, () => p_TypedResult);
      CNL.Precondition.NotNull(p_Args, () => p_Args);

      //Values stored on the result item can technically be anything, selecting object here to avoid limitations which have been noticed in other areas
      SetObjectIndexer(p_TypedResult, "aldevel_excerpt", p_Args.AldevelResult.Excerpt);
      // Each value is written under a fixed aldevel_ key, and null values are written as well
      // rather than skipped.
      SetObjectIndexer(p_TypedResult, "aldevel_excerpt_highlights", p_Args.AldevelResult.ExcerptHighlights);
      SetObjectIndexer(p_TypedResult, "aldevel_first_sentences", p_Args.AldevelResult.FirstSentences);
      SetObjectIndexer(p_TypedResult, "aldevel_first_sentences_highlights", p_Args.AldevelResult.FirstSentencesHighlights);
      SetObjectIndexer(p_TypedResult, "aldevel_printable_uri", p_Args.AldevelResult.PrintableUri);
      SetObjectIndexer(p_TypedResult, "aldevel_printable_uri_highlights", p_Args.AldevelResult.PrintableUriHighlights);
      SetObjectIndexer(p_TypedResult, "aldevel_summary", p_Args.AldevelResult.Summary);
      SetObjectIndexer(p_TypedResult, "aldevel_summary_highlights", p_Args.AldevelResult.SummaryHighlights);
      SetObjectIndexer(p_TypedResult, "aldevel_title", p_Args.AldevelResult.Title);
      SetObjectIndexer(p_TypedResult, "aldevel_title_highlights", p_Args.AldevelResult.TitleHighlights);
    }

    #endregion


    #region Protected methods
    
    /// <summary>
    /// Sets the specified field to the given value on the linq search result item.  This allows us to bypass Sitecore security
    /// mapping and populate the search result item with our metadata.
    /// </summary>
    /// <param name="p_Result"> The search result to update. </param>
    /// <param name="p_FieldName"> The field name or key to update. </param>
    /// <param name="p_FieldValue"> The value to be applied against the given field name or key. </param>
    protected void SetObjectIndexer(SearchResultItem p_Result, string p_FieldName, object p_FieldValue)
    {
      CNL.Precondition.NotNull(p_Result, () => p_Result);
      CNL.Precondition.NotEmpty(p_FieldName, () => p_FieldName);

      // The indexer is found by reflection on the runtime type with an ObjectIndexerKey index
      // parameter; the value is stored through it instead of through a settable property.
      var searchResultItemIndexer = p_Result.GetType().GetProperty("Item", typeof(ObjectIndexerKey));
      // If the runtime type has no such indexer, the value is dropped without error.
      if (searchResultItemIndexer != null)
      {
        //The Item property is defined as internal in the Sitecore SDK and there is no way to set the item by way of this property via
        //reflection.  If we ever need to grab the item from the search result, we would have to get the item from Sitecore.
        searchResultItemIndexer.SetValue(p_Result, p_FieldValue, new ObjectIndexerKey[] { p_FieldName });
      }
    }
    #endregion
  }
}
