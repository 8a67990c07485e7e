/*
 * Registers the UI component services into an IServiceRegistrer, each as a factory lambda that
 * pulls its own dependencies from the registrer when it is invoked rather than when it is
 * registered. RegisterDependencies handles the general services, then hands the two JavaScript
 * writers and the context-bound services to private helpers. StaticComponentsServiceFetcher runs
 * this once, lazily, against StaticServiceRegistrer.ServiceRegistrer, and then uses that registrer
 * as its service fetcher.
 */
using System.Collections.Generic;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Files;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Http;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.ServiceLocator;
using Aldevel.Framework.ServiceLocator.RegisteredServiceStrategies;
using Aldevel.Framework.Serialization;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Assembly;
using Aldevel.UI.Components.Caches;
using Aldevel.UI.Components.Expressions;
using Aldevel.UI.Components.FieldReaders;
using Aldevel.UI.Components.Helpers;
using Aldevel.UI.Components.Internal;
using Aldevel.UI.Components.ModelProperties;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.Core;
using Aldevel.UI.Components.Serialization;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.Core;
using Aldevel.UI.Core.Dependencies;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.Rules.QueryNodes;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;
using Sitecore.Web.UI;

namespace Aldevel.UI.Components.Dependencies
{
  /// <summary>
  /// Class meant to register all the dependencies that should be registered by the SearchUI.
  /// </summary>
  public class AldevelUiComponentsDependencies : IDependenciesRegistrer
  {
    /// <summary>
    /// Method used to register all the dependencies of the UI.
    /// </summary>
    /// <param name="p_Registrer">The service registrer of the UI.</param>
    public void RegisterDependencies(IServiceRegistrer p_Registrer)
    {
      // Because the GetService calls sit inside the lambda, registration order does not matter
      // here. IRenderingParametersFactory is only registered further down, and it is looked up
      // when the rendering context factory is first created.
      p_Registrer.Register<IRenderingContextFactory>(()=>new RenderingContextFactory(p_Registrer.GetService<IFieldHelpersFactory>(), p_Registrer.GetService<SearchProvider.IIndexNamesBuilderFactory>(), p_Registrer.GetService<SearchProvider.ContentSearch.IAldevelIndexFetcher>(), p_Registrer.GetService<IRenderingParametersFactory>(), p_Registrer.GetService<ISitecoreContext>()));
      p_Registrer.Register<IExpressionBuilderFactory>(() => new ExpressionBuilderFactory(p_Registrer.GetService<IRulesHelper>(), p_Registrer.GetService<IQueryNodeOptimizer>(), p_Registrer.GetService<IFilterExpressionBuilderHelper>()));
      p_Registrer.Register<IFileUtil>(() => new FileUtilWrapper());
      p_Registrer.Register<IFileInfoFactory>(() => new FileInfoFactory());
      p_Registrer.Register<IDirectory>(() => new DirectoryWrapper());
      // The file helpers it needs are the wrappers registered on the two previous lines.
      p_Registrer.Register<IUiPropertiesHelper>(()=> new UiPropertiesHelper(p_Registrer.GetService<ISitecoreContext>(), p_Registrer.GetService<IFileUtil>(), p_Registrer.GetService<IDirectory>()));
      p_Registrer.Register<IHttpContextProvider>(() => new HttpContextProvider());
      p_Registrer.Register<IHttpRequestUserAgentResolver>(() => new HttpRequestUserAgentResolver());
      p_Registrer.Register<CssRuleBuilder>(()=> new CssRuleBuilder());
      p_Registrer.Register<IPropertiesReader>(() => new SitecorePropertiesReader());
      p_Registrer.Register<IPropertiesWriter>(() => new PropertiesWriter());
      p_Registrer.Register<ISitecoreContextDatabaseProvider>(() => new SitecoreContextDatabaseProvider());
      p_Registrer.Register<ISiteContextFactory>(() => new SiteContextFactoryWrapper());
      // The analytics resolver combines six dependencies. Among them are the HTTP context provider
      // and user-agent resolver registered a few lines earlier, and the database provider and site
      // context factory registered just above.
      p_Registrer.Register<IAnalyticsResolver>(() => new AnalyticsResolver(p_Registrer.GetService<IHttpContextProvider>(), p_Registrer.GetService<IHttpRequestUserAgentResolver>(), p_Registrer.GetService<ISitecoreContext>(), p_Registrer.GetService<SearchProvider.Licensing.ILicenseManager>(), p_Registrer.GetService<ISitecoreContextDatabaseProvider>(), p_Registrer.GetService<ISiteContextFactory>()));
      p_Registrer.Register<ICustomRangeResolver>(() => new CustomRangeResolver());
      p_Registrer.Register<IRenderingParametersFactory>(() => new RenderingParametersFactory(p_Registrer.GetService<IWebUtil>()));
      p_Registrer.Register<IJsonSerializer>(() => new JsonSerializer());
      p_Registrer.Register<IEnumMappingResolver>(() => new EnumMappingResolver());
      p_Registrer.Register<IAbout>(() => new AboutWrapper());
      p_Registrer.Register<ISitecoreFeaturesResolver>(() => new SitecoreFeaturesResolver(p_Registrer.GetService<IAbout>()));
      // The database is read from the Sitecore context each time this lambda runs, so the fetcher
      // is bound to whichever database is current when it is created.
      p_Registrer.Register<IItemFieldsFetcher>(()=> new ItemFieldsFetcher(p_Registrer.GetService<ISitecoreContext>().GetCurrentDatabase()));
      p_Registrer.Register<IFilterExpressionBuilderHelper>(() => new FilterExpressionBuilderHelper(p_Registrer.GetService<IQueryNodeBuilder>(), p_Registrer.GetService<IQueryNodeOptimizer>()));
      p_Registrer.Register<IUserContextBuilderFactory>(() => new UserContextBuilderFactory(p_Registrer.GetService<IPipelineRunnerHandler>(), p_Registrer.GetService<IJobUtilities>()));
      // Unlike the other registrations, this factory resolves its dependencies through
      // StaticComponentsServiceFetcher instead of through p_Registrer. That fetcher fills
      // StaticServiceRegistrer.ServiceRegistrer by running this same class.
      p_Registrer.Register<IUserContextGenerator>(()=> new UserContextGenerator(StaticComponentsServiceFetcher.GetService<IUserContextBuilderFactory>(), StaticComponentsServiceFetcher.GetService<Aldevel.Analytics.ITracker>(), StaticComponentsServiceFetcher.GetService<ISitecoreContext>()));
      RegisterJavaScriptWriter(p_Registrer);
      p_Registrer.Register<ISitecoreRawPropertyHelper>(()=>new SitecoreRawPropertyHelper(p_Registrer.GetService<IAldevelReflectionFactory>()));
      p_Registrer.Register<ICustomAttributesFetcher>(() => new CustomAttributesFetcher());
      p_Registrer.Register<IRawModelPropertyComputer>(() => new RawModelPropertyComputer());
      p_Registrer.Register<IRawModelPropertySerializer>(() => new RawModelPropertySerializer(p_Registrer.GetService<IAldevelReflectionFactory>()));
      p_Registrer.Register<IAldevelSearchUiVersionFetcher>(() => new AldevelSearchUiVersionFromAssemblyFetcher());
      // Whatever lifetime the registrer gives this fetcher, the version it returns is computed
      // once per process by its static Lazy.
      p_Registrer.Register<IAldevelForSitecoreSearchUiVersionFetcher>(() => new AldevelForSitecoreSearchUiVersionFromAssemblyFetcher());
      p_Registrer.Register<IAldevelForSitecoreSearchUiCdnFetcher>(() => new AldevelForSitecoreSearchUiCdnFetcher());
      p_Registrer.Register<IAldevelSearchUiSupportedLanguagesFetcher>(() => new AldevelSearchUiSupportedLanguagesFromAssemblyFetcher());
      p_Registrer.Register<IRawPropertiesAugmenter>(()=>new RawPropertiesAugmenter());
      p_Registrer.Register<ICreateInstanceTypeHandler<WebControl>>(() => new VisitorIdentificationProviderTypeHandler());
      RegisterContextDependentServices(p_Registrer);
    }

    /// <summary>
    /// Registers one JavaScript writer per dictionary value type, keyed by the closed generic
    /// interface, so callers choose a writer by asking for the string or the object variant.
    /// </summary>
    private void RegisterJavaScriptWriter(IServiceRegistrer p_Registrer)
    {
      // The string-to-string dictionary writer gets no extra converters; only the object-valued
      // writer below is configured.
      p_Registrer.Register<IJavaScriptWriter<IDictionary<string, string>>>(() => new DictionaryJavascriptWriter<string, string>());
      p_Registrer.Register<IJavaScriptWriter<IDictionary<string, object>>>(() =>
      {
        IJavaScriptWriter<IDictionary<string, object>> javascriptWriter = new DictionaryJavascriptWriter<string, object>();
        // Converters for FieldValueType and QueryNodeOperator values are attached inside the
        // factory, so each writer it creates carries them before it is returned.
        javascriptWriter.RegisterConverters(new Serialization.JsonConverters.EnumConverter<FieldValueType>(), new Serialization.JsonConverters.StringMappingEnumConverter<QueryNodeOperator>());
        return javascriptWriter;
      });
    }

    private void RegisterContextDependentServices(IServiceRegistrer p_Registrer)
    {
      // Unlike the registrations above, both services in this method pass a
      // CreateInstanceStrategy. The HTTP context comes from the provider's GetCurrent at the time
      // the lambda runs.
      p_Registrer.Register<IHttpContext>(() => p_Registrer.GetService<IHttpContextProvider>().GetCurrent(), new CreateInstanceStrategy());
      RegisterFieldNameTranslator(p_Registrer);
    }

    private void RegisterFieldNameTranslator(IServiceRegistrer p_Registrer)
    {
      p_Registrer.Register<IFieldNameTranslator>(() =>
      {
        // The translator follows the current context item. The item is converted to an indexable,
        // the matching Aldevel search index is fetched for it, and that index's
        // FieldNameTranslator is returned.
        var sitecoreContext = p_Registrer.GetService<ISitecoreContext>();
        // The as cast yields null, not an exception, when the index's translator does not
        // implement IFieldNameTranslator.
        return p_Registrer.GetService<SearchProvider.ContentSearch.IAldevelIndexFetcher>().GetAldevelSearchIndex(sitecoreContext.GetItem().ToIndexable()).FieldNameTranslator as IFieldNameTranslator;
      }, new CreateInstanceStrategy());
    }
  }
}
