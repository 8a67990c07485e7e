/*
 * Exception whose message constructor wraps the given route in fixed text, so "a/b" becomes "'a/b'
 * is an invalid route.".
 */
using Aldevel.Framework.Exceptions;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Exceptions
{
  public class InvalidRoutePathException : AldevelSearchProviderException
  {
    public InvalidRoutePathException()
    {
    }

    public InvalidRoutePathException(string p_InvalidRoute) : base(string.Format("'{0}' is an invalid route.", p_InvalidRoute))
    {
    }
  }
}
