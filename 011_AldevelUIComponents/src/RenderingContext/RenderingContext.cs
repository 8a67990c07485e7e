/*
 * Wraps a rendering and its context item to give components lazily built, per-index helpers and
 * identifiers. The search index name is resolved from the context item the first time any field
 * helper or the index names builder is requested. Each helper is then built from that name by the
 * matching factory. Rendering parameters and properties are also deferred until first read. Id,
 * IdSafeForRendering and ShortId come from the rendering's item, while GetUniqueId prefers the
 * data source item.
 */
using System;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.UI.Components.Extensions;
using Aldevel.UI.Components.Helpers;
using Aldevel.UI.Core.Helpers;
using IIndexNamesBuilderFactory = Aldevel.SearchProvider.IIndexNamesBuilderFactory;

namespace Aldevel.UI.Components.RenderingContext {

  public class RenderingContext : IRenderingContext {

    private readonly Lazy<IToAldevelFieldTranslator> m_AldevelFieldTranslator;
    private readonly Lazy<IExternalFieldsFetcher> m_ExternalFieldsFetcher;
    private readonly Lazy<ISourceSpecificFieldsFetcher> m_SourceSpecificFieldsFetcher;
    private readonly Lazy<IIndexNamesBuilder> m_IndexNamesBuilder;
    private readonly Lazy<IRenderingParameters> m_RenderingParameters;
    private readonly Lazy<IRenderingProperties> m_RenderingProperties;
    /// <summary>
    /// The four helper factories share this value. Because Lazy&lt;T&gt; in its default mode runs
    /// the factory at most once, the index fetcher is queried once per context, and a thrown
    /// exception is cached and rethrown on later reads.
    /// </summary>
    private readonly Lazy<string> m_IndexName;

    private readonly IRenderingWithUniqueId m_Rendering;
    private readonly IItem m_ContextItem;

    private string IndexName {
      get { return this.m_IndexName.Value; }
    }

    public IToAldevelFieldTranslator FieldTranslator {
      get { return this.m_AldevelFieldTranslator.Value; }
    }

    public IIndexNamesBuilder IndexNamesBuilder {
      get { return this.m_IndexNamesBuilder.Value; }
    }

    public IExternalFieldsFetcher ExternalFieldsFetcher {
      get { return this.m_ExternalFieldsFetcher.Value; }
    }

    public ISourceSpecificFieldsFetcher SourceSpecificFieldsFetcher {
      get { return this.m_SourceSpecificFieldsFetcher.Value; }
    }

    public IRenderingParameters RenderingParameters {
      get { return this.m_RenderingParameters.Value; }
    }

    public IRenderingProperties RenderingProperties {
      get { return this.m_RenderingProperties.Value; }
    }

    public bool HasDataSource {
      get { return !string.IsNullOrEmpty(this.m_Rendering.DataSource); }
    }

    public bool DoNotPropagateAdditionalDataAttributes {
      // This is true only when the property equals "true" through EqualsIgnoreCase; any other
      // value gives false.
      get { return this.RenderingProperties["DoNotPropagateAdditionalDataAttributes"].EqualsIgnoreCase("true"); }
    }

    public string Id {
      // The ID is taken from the rendering's own item, not from the data source, unlike
      // GetUniqueId.
      get { return this.m_Rendering.Item.ID.Guid.ToString(); }
    }

    public string IdSafeForRendering {
      get { return this.m_Rendering.Item.ID.ToStringSafeForRendering(); }
    }

    public string ShortId {
      get { return this.m_Rendering.Item.ID.ToShortID().ToString();}
    }

    public RenderingContext(IRenderingWithUniqueId p_Rendering, IItem p_ContextItem, IFieldHelpersFactory p_FieldHelpersFactory, IIndexNamesBuilderFactory p_IndexNamesBuilderFactory,
      IAldevelIndexFetcher p_AldevelIndexFetcher, IRenderingParametersFactory p_RenderingParametersFactory) {
      Precondition.NotNull(() => p_Rendering);
      Precondition.NotNull(() => p_ContextItem);
      Precondition.NotNull(() => p_FieldHelpersFactory);
      Precondition.NotNull(() => p_IndexNamesBuilderFactory);
      Precondition.NotNull(() => p_AldevelIndexFetcher);
      Precondition.NotNull(() => p_RenderingParametersFactory);

      this.m_Rendering = p_Rendering;
      this.m_ContextItem = p_ContextItem;

      // The lambdas capture this but run only on first access, after the constructor has set
      // m_Rendering and m_ContextItem.
      this.m_IndexName = new Lazy<string>(() => this.GetIndexName(p_AldevelIndexFetcher));
      this.m_AldevelFieldTranslator = new Lazy<IToAldevelFieldTranslator>(() => p_FieldHelpersFactory.GetToAldevelFieldTranslator(this.IndexName));
      this.m_ExternalFieldsFetcher = new Lazy<IExternalFieldsFetcher>(() => p_FieldHelpersFactory.GetExternalFieldsFetcher(this.IndexName));
      this.m_SourceSpecificFieldsFetcher = new Lazy<ISourceSpecificFieldsFetcher>(() => p_FieldHelpersFactory.GetSourceSpecificFieldsFetcher(this.IndexName));
      this.m_IndexNamesBuilder = new Lazy<IIndexNamesBuilder>(() => p_IndexNamesBuilderFactory.GetIndexNamesBuilder(this.IndexName));
      this.m_RenderingParameters = new Lazy<IRenderingParameters>(() => p_RenderingParametersFactory.CreateRenderingParameters(p_Rendering));
      this.m_RenderingProperties = new Lazy<IRenderingProperties>(() => p_Rendering.Properties);
    }

    public string GetUniqueId(string p_UniqueIdFallback) {
      // A non-empty DataSource string with a null DataSourceItem also takes the fallback. For
      // example, fallback "box" with RenderingUniqueId "7" gives "box7".
      if (!this.HasDataSource || this.m_Rendering.DataSourceItem == null) {
        return p_UniqueIdFallback + this.m_Rendering.RenderingUniqueId;
      }

      return GetIdFromDatasource(this.m_Rendering.DataSourceItem);
    }

    private string GetIdFromDatasource(IItem p_Datasource) {
      // A non-empty ItemId field on the data source wins; otherwise the data source's ID in its
      // rendering-safe form is used.
      string id = p_Datasource.GetFieldValue("ItemId");

      if (string.IsNullOrEmpty(id)) {
        return p_Datasource.ID.ToStringSafeForRendering();
      }

      return id;
    }

    private string GetIndexName(IAldevelIndexFetcher p_AldevelIndexFetcher) {     
      // The context item is converted with ToIndexable before being handed to the index fetcher,
      // and only the returned index's Name is kept.
      return p_AldevelIndexFetcher.GetAldevelSearchIndex(this.m_ContextItem.ToIndexable()).Name;
    }

  }

}
