/*
 * Builds a rendering context for a given rendering by pairing it with the item taken from the
 * Sitecore context and passing along the injected field-helper, index-name, index-fetcher and
 * rendering-parameter factories. The dependencies are checked for null once at construction and
 * held read-only, so each context created shares the same collaborators.
 */
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.UI.Components.Helpers;
using Aldevel.UI.Core.Helpers;
using IIndexNamesBuilderFactory = Aldevel.SearchProvider.IIndexNamesBuilderFactory;

namespace Aldevel.UI.Components.RenderingContext
{
  public class RenderingContextFactory : IRenderingContextFactory
  {
    private readonly IFieldHelpersFactory m_FieldHelpersFactory;
    private readonly IIndexNamesBuilderFactory m_IndexNamesBuilderFactory;
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly IRenderingParametersFactory m_RenderingParametersFactory;
    private readonly ISitecoreContext m_SitecoreContext;

    public RenderingContextFactory(IFieldHelpersFactory p_FieldHelpersFactory, IIndexNamesBuilderFactory p_IndexNamesBuilderFactory, IAldevelIndexFetcher p_AldevelIndexFetcher, IRenderingParametersFactory p_RenderingParametersFactory, ISitecoreContext p_SitecoreContext)
    {
      // Each dependency is rejected here when null, so CreateRenderingContext can use the fields
      // without further checks.
      Precondition.NotNull(p_FieldHelpersFactory, () => p_FieldHelpersFactory);
      Precondition.NotNull(p_IndexNamesBuilderFactory, () => p_IndexNamesBuilderFactory);
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_RenderingParametersFactory, () => p_RenderingParametersFactory);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

      m_FieldHelpersFactory = p_FieldHelpersFactory;
      m_IndexNamesBuilderFactory = p_IndexNamesBuilderFactory;
      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_RenderingParametersFactory = p_RenderingParametersFactory;
      m_SitecoreContext = p_SitecoreContext;
    }

    public IRenderingContext CreateRenderingContext(IRenderingWithUniqueId p_Rendering)
    {
      Precondition.NotNull(p_Rendering, () => p_Rendering);

      // The item is fetched from the Sitecore context on every call rather than at construction,
      // so each context reflects the item that is current when it is created.
      return new RenderingContext(p_Rendering, m_SitecoreContext.GetItem(), m_FieldHelpersFactory, m_IndexNamesBuilderFactory, m_AldevelIndexFetcher, m_RenderingParametersFactory);
    }
  }
}
