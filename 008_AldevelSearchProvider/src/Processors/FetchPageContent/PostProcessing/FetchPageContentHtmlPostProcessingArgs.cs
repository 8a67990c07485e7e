/*
 * Carries one page's fetched HTML through the post-processing processors together with the item
 * and URI it came from. Only HtmlContent is settable, so each processor replaces it and the next
 * one works on that result.
 */
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.CNL;
using Sitecore.Pipelines;

namespace Aldevel.SearchProvider.Processors.FetchPageContent.PostProcessing
{
  public class FetchPageContentHtmlPostProcessingArgs : PipelineArgs
  {
    public IReadOnlyAldevelIndexableItem Item { get; private set; }

    public string Uri { get; private set; }

public     string HtmlContent
    {
get; set;
    }

    public FetchPageContentHtmlPostProcessingArgs(IReadOnlyAldevelIndexableItem p_ReadOnlyAldevelIndexableItem, string p_Uri, string p_HtmlContent)
    {
      Precondition.NotNull(p_ReadOnlyAldevelIndexableItem, () => p_ReadOnlyAldevelIndexableItem);
      Precondition.NotEmpty(p_Uri, () => p_Uri);
      // The HTML is checked only when the args are built; processors may set any value afterwards.
      Precondition.NotEmpty(p_HtmlContent, () => p_HtmlContent);

      this.Item = p_ReadOnlyAldevelIndexableItem;
      this.Uri = p_Uri;
      this.HtmlContent = p_HtmlContent;
    }
  }
}
