/*
 * Exception for a route prefix or a route that fails the syntax check. Its constructors build the
 * message either from the controller type or from the method and its declaring type.
 */
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Reflection;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Exceptions
{
  public class InvalidAldevelRouteAttributeException : AldevelSearchProviderException
  {
    public InvalidAldevelRouteAttributeException()
    {
    }

    public InvalidAldevelRouteAttributeException(string p_Message) : base(p_Message)
    {
    }

    /// <summary>
    /// Both metadata retrievers throw this form when the controller's prefix fails
    /// IsRouteAttributeValid, whether the prefix came from the attribute or from the fallback name
    /// prefix.
    /// </summary>
    public InvalidAldevelRouteAttributeException(string p_AldevelRoutePrefix, IType p_Type) : base(string.Format("AldevelRoutePrefix attribute '{0}' from controller '{1}' is invalid.", p_AldevelRoutePrefix, p_Type.Name))
    {
    }

    public InvalidAldevelRouteAttributeException(string p_AldevelRoute, IMethodInfo p_MethodInfo) : base(string.Format("AldevelRoute attribute '{0}' from method '{1}' in controller '{2}' is invalid.", p_AldevelRoute, p_MethodInfo.Name, p_MethodInfo.DeclaringType.Name))
    {
    }
  }
}
