/*
 * Contract that tells whether a method of a given type is a valid API method.
 */
using Aldevel.Framework.Reflection;

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Validators
{
  public interface IMethodInfoValidator
  {
    bool IsValidApiMethod(IMethodInfo p_Method, IType p_Type);
  }
}
