using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.SearchProvider.ContentSearch;

namespace Aldevel.UI.Core.Helpers
{
  /// <summary>
  /// Each method looks the index up by name on every call; nothing is cached.
  /// </summary>
  public class FieldHelpersFactory : IFieldHelpersFactory
  {
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

    public FieldHelpersFactory(IAldevelIndexFetcher p_AldevelIndexFetcher)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

      this.m_AldevelIndexFetcher = p_AldevelIndexFetcher;
    }

    /// <summary>
    /// Get the field name translator as an interface that allows translation to the Aldevel format.
    /// </summary>
    /// <param name="p_IndexName">Name of the index.</param>
    public IToAldevelFieldTranslator GetToAldevelFieldTranslator(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);

      // Returns null when the index's translator does not support translation to the Aldevel
      // format.
      return this.m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName).FieldNameTranslator as IToAldevelFieldTranslator;
    }

    /// <summary>
    /// Builds the helper used to determine whether a aldevel of a source specific field is one of the <see cref="IAldevelFieldMap.ExternalFields" />.
    /// </summary>
    /// <param name="p_IndexName">Name of the index.</param>
    /// <returns>An external field helper.</returns>
    public IExternalFieldsFetcher GetExternalFieldsFetcher(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);

      // A field map that is not an IAldevelFieldMap is passed on as null.
      return new ExternalFieldsFetcher(this.m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName).Configuration.FieldMap as IAldevelFieldMap);
    }

    /// <summary>
    /// Gets the source specific fields fetcher.
    /// </summary>
    /// <param name="p_IndexName">Name of the index.</param>
    public ISourceSpecificFieldsFetcher GetSourceSpecificFieldsFetcher(string p_IndexName)
    {
      Precondition.NotEmpty(p_IndexName, () => p_IndexName);

      // As above, the field map reaches the fetcher as null if it is not an IAldevelFieldMap.
      return new SourceSpecificFieldsFetcher(this.m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName).Configuration.FieldMap as IAldevelFieldMap);
    }
  }
}
