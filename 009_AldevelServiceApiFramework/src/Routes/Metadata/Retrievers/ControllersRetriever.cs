/*
 * Lists the types of an assembly that the injected controller validator accepts as API
 * controllers.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.Utils;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers
{
  public class ControllersRetriever : IControllersRetriever
  {
    private readonly Aldevel.Service.Api.Framework.Routes.Metadata.Validators.IControllerValidator m_ControllerValidator;

    public ControllersRetriever(Aldevel.Service.Api.Framework.Routes.Metadata.Validators.IControllerValidator p_ControllerValidator)
    {
      p_ControllerValidator.NotNull(() => p_ControllerValidator);

      m_ControllerValidator = p_ControllerValidator;
    }

    public IEnumerable<IType> Retrieve(IAssembly p_Assembly)
    {
      p_Assembly.NotNull(() => p_Assembly);

      // Where is lazy: the validator runs only when the result is enumerated, and runs again on
      // each enumeration. Any exception it throws surfaces then, not when this method is called.
      return p_Assembly.GetTypes().Where(m_ControllerValidator.IsFromApi);
    }
  }
}
