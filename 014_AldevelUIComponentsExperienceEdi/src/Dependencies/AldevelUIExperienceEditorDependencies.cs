using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.ServiceLocator;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.ExperienceEditor.Commands.EditDatasource;
using Aldevel.UI.Components.ExperienceEditor.Helpers;
using Aldevel.UI.Core.Dependencies;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ExperienceEditor.Dependencies
{
  /// <summary>
  /// This dependencies registrer registers all the dependencies
  /// needed by the Experience Editor code inside Aldevel.UI.Components dll.
  /// This dependencies registrer must be imported by all other implementations of Experience Editor components.
  /// If multiple classes that are able to register their dependecies must find their way inside the contect of a given Experience Editor component,
  /// then the other dependencies registrers should inherit this class
  /// </summary>
  public class AldevelUIExperienceEditorDependencies : IDependenciesRegistrer
  {
    /// <summary>
    /// Registers the dependencies.
    /// </summary>
    /// <param name="p_Registrer">The p registrer.</param>
    public void RegisterDependencies(IServiceRegistrer p_Registrer)
    {
      // Each registration is a factory, so the GetService calls inside it run only when that
      // service is first requested, not here.
      p_Registrer.Register<IRenderingParametersOptionsFactory>(() => new RenderingParametersOptionsFactory());
      p_Registrer.Register<IFieldEditorResultParser>(() => new FieldEditorResultParser());
      // The string fetcher and field descriptor factory are not registered in this class, so
      // another registrer must supply them before this service is resolved.
      p_Registrer.Register<IDialogUrlResolver>(() => new DialogUrlResolver(p_Registrer.GetService<ILocalizedStringFetcher>(), p_Registrer.GetService<IRenderingParametersOptionsFactory>(), p_Registrer.GetService<IFieldDescriptorFactory>()));
      p_Registrer.Register<ILayoutDefinitionParser>(() => new LayoutDefinitionWrapper());
      // The web and web edit utilities also come from outside this class and must be registered
      // before this resolver is requested.
      p_Registrer.Register<ICurrentDataSourceResolver>(() => new CurrentDataSourceResolver(p_Registrer.GetService<IWebUtil>(), p_Registrer.GetService<IWebEditUtil>(), p_Registrer.GetService<ILayoutDefinitionParser>()));
      // The device switcher factory and client page context also have to be registered elsewhere.
      p_Registrer.Register<IPlaceholderItemFetcher>(() => new PlaceholderItemFetcher(p_Registrer.GetService<Framework.Devices.IDeviceSwitcherFactory>(), p_Registrer.GetService<IClientPageContext>()));
      p_Registrer.Register<IDynamicPlaceholderKeyHelper>(() => new DynamicPlaceholderKeyHelper());
      p_Registrer.Register<IAllowedRenderingsHelper>(() => new AllowedRenderingsHelper());
      p_Registrer.Register<IChromeContext>(() => new ChromeContextWrapper());
      p_Registrer.Register<ILinkDatabaseWrapper>(() => new LinkDatabaseWrapper());
      p_Registrer.Register<ILanguageFactory>(() => new LanguageFactory());
      p_Registrer.Register<ISheerResponse>(() => new SheerResponseWrapper());
      // This factory resolves four services, three of them registered above, so all of them must
      // be resolvable before the edit data source dialog is used.
      p_Registrer.Register<IEditDataSourceActionFactory>(() => new EditDataSourceActionFactory(p_Registrer.GetService<ISheerResponse>(), p_Registrer.GetService<IDialogUrlResolver>(), p_Registrer.GetService<IFieldEditorResultParser>(), p_Registrer.GetService<ILanguageFactory>()));
    }
  }
}
