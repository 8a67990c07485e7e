/*
 * Per-rendering context contract bundling field translation, index name building, external and
 * source-specific field fetching, rendering parameters and properties, data source and attribute
 * propagation flags, and three forms of the rendering ID.
 */
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Renderings;
using Aldevel.UI.Core.Helpers;

namespace Aldevel.UI.Components.RenderingContext
{
  public interface IRenderingContext
  {
    #region Properties

    IToAldevelFieldTranslator FieldTranslator { get; }

    IIndexNamesBuilder IndexNamesBuilder { get;  }

    IExternalFieldsFetcher ExternalFieldsFetcher { get; }

    ISourceSpecificFieldsFetcher SourceSpecificFieldsFetcher { get; }

    IRenderingParameters RenderingParameters { get; }

    IRenderingProperties RenderingProperties { get; }

    bool HasDataSource { get; }
    bool DoNotPropagateAdditionalDataAttributes { get; }

    string Id { get; }
    string IdSafeForRendering { get; }
    string ShortId { get; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// The caller passes a fallback string along with the request for a unique ID.
    /// </summary>
    string GetUniqueId(string p_UniqueIdFallback);

    #endregion Methods
  }
}
