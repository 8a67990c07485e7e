/*
 * Extension methods read and write one named multi-value field of a search result. Each call gets
 * a new handler from MultiValueFieldHandlerFactory and hands it the result's Raw field dictionary.
 */
using Aldevel.SearchProvider.Rest.Serialization;

namespace Aldevel.SearchProvider.Rest.Extensions
{
  using Handlers;
  using Precondition = Framework.CNL.Precondition;

  public static class SearchResultExtensions
  {
    public static object[] GetMultiValueFieldValue(this SearchResult p_SearchResult, string p_FieldName)
    {
      Precondition.NotNull(p_FieldName, () => () => p_FieldName);
      // A new factory and handler are built on every call, so no handler instance is kept or
      // shared between calls.
      var multiValueFieldHandler = new MultiValueFieldHandlerFactory().CreateHandler();
      return multiValueFieldHandler.GetMultiValueFieldValue(p_FieldName, p_SearchResult.Raw);
    }

    public static void SetMultiValueFieldValue(this SearchResult p_SearchResult, string p_FieldName, object[] p_NewValues)
    {
      Precondition.NotNull(p_FieldName, () => () => p_FieldName);
      Precondition.NotNull(p_NewValues, () => () => p_NewValues);
      var multiValueFieldHandler = new MultiValueFieldHandlerFactory().CreateHandler();
      multiValueFieldHandler.SetMultiValueFieldValue(p_FieldName, p_NewValues, p_SearchResult.Raw);
    }
  }
}
