/*
 * Exception for a controller or method that lacks its route attribute. The message names the
 * controller type, or the method and its declaring type.
 */
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Reflection;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Exceptions
{
  public class MissingAldevelRouteAttributeException : AldevelSearchProviderException
  {
    public MissingAldevelRouteAttributeException()
    {
    }

    public MissingAldevelRouteAttributeException(string p_Message) : base(p_Message)
    {
    }

    /// <summary>
    /// Controller form: the type has no AldevelRoutePrefix attribute.
    /// </summary>
    public MissingAldevelRouteAttributeException(IType p_Type) : base(string.Format("The controller '{0}' has no AldevelRoutePrefix attribute.", p_Type.Name))
    {
    }

    /// <summary>
    /// Method form: the message reads DeclaringType.Name, so a method whose DeclaringType is null
    /// fails with a NullReferenceException while the message is being built.
    /// </summary>
    public MissingAldevelRouteAttributeException(IMethodInfo p_MethodInfo) : base(string.Format("The method '{0}' from '{1}' has no AldevelRoute attribute.", p_MethodInfo.Name, p_MethodInfo.DeclaringType.Name))
    {
    }
  }
}
