/*
 * Registers factory delegates for six UI control services with the given registrer.
 */
using System.Web;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Events;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.ServiceLocator;
using Aldevel.UI.Controls.Helpers;
using Aldevel.UI.Core.Dependencies;
using Aldevel.UI.Core.Helpers;

namespace Aldevel.UI.Controls.Dependencies
{
  public class AldevelUiControlsDependencies : IDependenciesRegistrer
  {
    public void RegisterDependencies(IServiceRegistrer p_Registrer)
    {
      p_Registrer.Register<IContentSearchManager>(() => new ContentSearchManagerWrapper());
      p_Registrer.Register<IEventManager>(() => new EventManagerWrapper());
      p_Registrer.Register<IPipelineRunner>(() => new PipelineRunner());
      // The runner is resolved from the registrer inside the delegate, so IPipelineRunner must
      // already be registered, which the line above does.
      p_Registrer.Register<IPipelineRunnerHandler>(() => new PipelineRunnerHandler(p_Registrer.GetService<IPipelineRunner>()));
      p_Registrer.Register<IControlsUtilities>(() => new ControlsUtilities());
      p_Registrer.Register<ISitecoreEventsUtilities>(() => new SitecoreEventsUtilities());
    }
  }
}
