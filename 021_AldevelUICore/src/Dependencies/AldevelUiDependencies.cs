/*
 * Wires the UI core services into the service registrar, pairing each interface with a factory
 * lambda. Factories that need other services call GetService inside the lambda, so those lookups
 * run when the factory is invoked, not during registration. That lets a factory refer to a service
 * registered further down, as the dictionary fetcher does with the database wrapper. General
 * registrations come first, then the query node builders, then the rules helper that depends on
 * them.
 */
using System.Linq.Expressions;
using Aldevel.Analytics;
using Aldevel.Framework;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Devices;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Rules;
using Aldevel.Framework.Security;
using Aldevel.Framework.ServiceLocator;
using Aldevel.Framework.ServiceLocator.RegisteredServiceStrategies;
using Aldevel.Framework.UI;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Core.Analytics;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.Parameters;
using Aldevel.UI.Core.Rules;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;
using Aldevel.UI.Core.State;
using Aldevel.UI.Core.Strings;
using Sitecore.Rules;
using IIndexNamesBuilderFactory = Aldevel.SearchProvider.IIndexNamesBuilderFactory;
using IndexNamesBuilderFactory = Aldevel.SearchProvider.IndexNamesBuilderFactory;

namespace Aldevel.UI.Core.Dependencies
{
  public class AldevelUiDependencies : IDependenciesRegistrer
  {

    /// <summary>
    /// Most factories build a new wrapper object; the license manager, URL utilities, tracker and
    /// job manager instead return what a static provider or singleton supplies.
    /// </summary>
    public void RegisterDependencies(IServiceRegistrer p_Registrer)
    {
      p_Registrer.Register<ILocalizedStringFetcher>(() =>
        new SitecoreLocalizedStringWithDomainFetcher("{E3E003B6-C6C8-46CF-A372-B40AAECFD820}"));
      // IDatabaseWrapper is looked up only when this factory runs; it is registered a few lines
      // below.
      p_Registrer.Register<ILocalizedDictionaryFetcher>(() =>
        new SitecoreLocalizedAldevelUiDictionaryFetcher(p_Registrer.GetService<IDatabaseWrapper>()));
      p_Registrer.Register<IAldevelIndexFetcher>(() => new AldevelIndexFetcher());
      p_Registrer.Register<ISettings>(() => new SettingsWrapper());
      p_Registrer.Register<IAldevelSettings>(() => new AldevelSettings(p_Registrer.GetService<ISettings>()));
      p_Registrer.Register<ISitecoreContext>(() => new SitecoreContextWrapper());
      // The factory returns whatever database the context reports as current when it runs. This is
      // the only registration in the file that passes a strategy instead of relying on the
      // registrar's default.
      p_Registrer.Register<IDatabaseWrapper>(() => p_Registrer.GetService<ISitecoreContext>().GetCurrentDatabase(),
        new CreateInstanceStrategy());
      p_Registrer.Register<ISitecoreHelper>(() => new SitecoreHelper(p_Registrer.GetService<ISitecoreContext>(),
        p_Registrer.GetService<IAldevelIndexFetcher>()));
      p_Registrer.Register<IFieldHelper>(() => new FieldHelper(p_Registrer.GetService<ISitecoreHelper>()));
      p_Registrer.Register<ILicenseManager>(() => LicenseManagerSingleton.LicenseManager);
      p_Registrer.Register<IWebUtil>(() => new WebUtilWrapper());
      p_Registrer.Register<IWebEditUtil>(() => new WebEditUtilWrapper());
      p_Registrer.Register<IUrlUtilities>(() => UrlUtilitiesProvider.GetInstance());
      p_Registrer.Register<IImageParameterSerializer>(() => new ImageParameterSerializer());
      p_Registrer.Register<ITracker>(() => TrackerProvider.GetTracker());
      p_Registrer.Register<IJobManager>(() => JobManagerProvider.GetInstance());
      p_Registrer.Register<IJobUtilities>(
        () => new JobUtilities(p_Registrer.GetService<ISitecoreContext>(), p_Registrer.GetService<IJobManager>()));
      p_Registrer.Register<IPipelineRunner>(() => new PipelineRunner());
      p_Registrer.Register<IPipelineRunnerHandler>(
        () => new PipelineRunnerHandler(p_Registrer.GetService<IPipelineRunner>()));
      // The tracker facade combines the tracker, the context wrapper and the pipeline runner
      // handler registered just above.
      p_Registrer.Register<ITrackerFacade>(() => new TrackerFacade(p_Registrer.GetService<ITracker>(),
        p_Registrer.GetService<ISitecoreContext>(), p_Registrer.GetService<IPipelineRunnerHandler>()));
      p_Registrer.Register<IFieldHelpersFactory>(
        () => new FieldHelpersFactory(p_Registrer.GetService<IAldevelIndexFetcher>()));
      p_Registrer.Register<IIndexNamesBuilderFactory>(() => new IndexNamesBuilderFactory(p_Registrer.GetService<IAldevelIndexFetcher>()));
      p_Registrer.Register<IStateSerializer>(() => new StateSerializer());
      p_Registrer.Register<IAbout>(() => new AboutWrapper());

      p_Registrer.Register<IDeviceSwitcherFactory>(() => new DeviceSwitcherFactory());
      p_Registrer.Register<ISitecoreFeaturesResolver>(() => new SitecoreFeaturesResolver(p_Registrer.GetService<IAbout>()));
      p_Registrer.Register<IIndexConfigurationFetcher>(() => new IndexConfigurationFetcher(p_Registrer.GetService<IAldevelIndexFetcher>()));

      p_Registrer.Register<IAldevelReflectionFactory>(()=>new AldevelReflectionFactory());

      p_Registrer.Register<IFieldDescriptorFactory>((() => new FieldDescriptorFactory()));
      p_Registrer.Register<ISitecoreRegistry>(() => new SitecoreRegistryWrapper());
      p_Registrer.Register<ISheerResponse>(() => new SheerResponseWrapper());
      p_Registrer.Register<ISecurityDisablerFactory>(() => new SecurityDisablerFactory());
      // The field duplicator uses the same security disabler factory registration as the branch
      // datasource resolver below.
      p_Registrer.Register<IItemFieldsDuplicator>(() => new ItemFieldsDuplicator(p_Registrer.GetService<ISecurityDisablerFactory>()));
      p_Registrer.Register<IRelativeDataSourceRenderingPathResolver>(() => new RelativeDataSourceRenderingPathResolver());
      p_Registrer.Register<ILayoutDefinitionHelper>(() => new LayoutDefinitionHelper());
      p_Registrer.Register<ILayoutDefinitionParser>(() => new LayoutDefinitionWrapper());
      // The replacer is built from the four services registered on the lines just above: field
      // duplicator, path resolver, layout definition helper and parser.
      p_Registrer.Register<ILayoutDataSourcesReplacer>(() => new LayoutDataSourcesReplacer(p_Registrer.GetService<IItemFieldsDuplicator>(), p_Registrer.GetService<IRelativeDataSourceRenderingPathResolver>(), p_Registrer.GetService<ILayoutDefinitionHelper>(), p_Registrer.GetService<ILayoutDefinitionParser>()));
      p_Registrer.Register<ILayoutField>(() => new LayoutFieldWrapper());
      // Top of the datasource chain: the branch resolver takes the replacer, the layout field
      // wrapper and the security disabler factory, so all three must be registered before this
      // factory is invoked.
      p_Registrer.Register<IBranchRenderingsDatasourceResolver>(() => new BranchRenderingsDatasourceResolver(p_Registrer.GetService<ILayoutDataSourcesReplacer>(), p_Registrer.GetService<ILayoutField>(), p_Registrer.GetService<ISecurityDisablerFactory>()));
      p_Registrer.Register<IClientPageContext>(() => new ClientPageContextWrapper());

      p_Registrer.Register<IAldevelForSitecoreVersionResolver>(()=> new AldevelForSitecoreVersionResolver());

      // Query node builders are registered first, so IQueryNodeBuilder is in place by the time the
      // rules helper's factory may ask for it.
      RegisterQueryNodeBuilders(p_Registrer);
      RegisterRulesHelper(p_Registrer);
    }

    private void RegisterRulesHelper(IServiceRegistrer p_Registrer)
    {
      p_Registrer.Register<IRuleFactory>(() => new RuleFactoryWrapper());
      // Conditions and rules are built for Sitecore's RuleContext, and RulesHelper resolves the
      // closed generic IAldevelConditionFactory<RuleContext> directly, so the type argument has to
      // match here.
      p_Registrer.Register<IAldevelConditionFactory<RuleContext>>(() => new AldevelConditionFactory<RuleContext>());
      // RulesHelper combines the condition factory, the rule factory, the localized string fetcher
      // and the query node builder, the last coming from RegisterQueryNodeBuilders.
      p_Registrer.Register<IRulesHelper>(() =>
        new RulesHelper(p_Registrer.GetService<IAldevelConditionFactory<RuleContext>>(),
          p_Registrer.GetService<IRuleFactory>(), p_Registrer.GetService<ILocalizedStringFetcher>(),
          p_Registrer.GetService<IQueryNodeBuilder>()));
    }

    private void RegisterQueryNodeBuilders(IServiceRegistrer p_Registrer)
    {
      // Each node builder stands alone; QueryNodeBuilder below receives the And, Or, Field and Not
      // builders in that constructor order.
      p_Registrer.Register<IAndNodeBuilder>(() => new AndNodeBuilder());
      p_Registrer.Register<IOrNodeBuilder>(() => new OrNodeBuilder());
      p_Registrer.Register<IFieldNodeBuilder>(() => new FieldNodeBuilder());
      p_Registrer.Register<INotNodeBuilder>(() => new NotNodeBuilder());
      // The optimizer is registered by itself and is not passed to the optimizer helper, which
      // takes the query node builder instead.
      p_Registrer.Register<IQueryNodeOptimizer>(() => new QueryNodeOptimizer());
      p_Registrer.Register<IQueryNodeBuilder>(() =>
        new QueryNodeBuilder(p_Registrer.GetService<IAndNodeBuilder>(), p_Registrer.GetService<IOrNodeBuilder>(),
          p_Registrer.GetService<IFieldNodeBuilder>(), p_Registrer.GetService<INotNodeBuilder>()));
      p_Registrer.Register<IQueryNodeOptimizerHelper>(() =>
        new QueryNodeOptimizerHelper(p_Registrer.GetService<IQueryNodeBuilder>()));
    }
  }
}
