/*
 * Lists the methods of a type that count as API methods. It asks the type for all of its methods
 * and keeps each one that the method validator accepts for that type. A validator can be passed in
 * through the internal constructor; the public constructor uses MethodInfoValidator.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Service.Api.Framework.Routes.Metadata.Validators;

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers
{
  public class MethodInfosRetriever : IMethodInfosRetriever
  {
    private readonly IMethodInfoValidator m_MethodInfoValidator;

    public MethodInfosRetriever() : this(new MethodInfoValidator()) { }

    internal MethodInfosRetriever(IMethodInfoValidator p_MethodInfoValidator)
    {
      Precondition.NotNull(p_MethodInfoValidator, () => () => p_MethodInfoValidator);

      m_MethodInfoValidator = p_MethodInfoValidator;
    }

    public IEnumerable<IMethodInfo> Retrieve(IType p_Type)
    {
      Precondition.NotNull(p_Type, () => () => p_Type);

      // Where is lazy, so the validator runs only when the result is enumerated, and it runs again
      // on every enumeration.
      return p_Type.GetMethods().Where(p_Method => IsFromController(p_Method, p_Type));
    }

    private bool IsFromController(IMethodInfo p_MethodInfo, IType p_Type)
    {
      return m_MethodInfoValidator.IsValidApiMethod(p_MethodInfo, p_Type);
    }
  }
}
