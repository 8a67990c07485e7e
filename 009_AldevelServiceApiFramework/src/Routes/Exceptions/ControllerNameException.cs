/*
 * Exception thrown by the controller metadata retrievers when a controller's name prefix or
 * version cannot be taken from its type name, or when the name's version differs from the
 * namespace's.
 */
using Aldevel.Framework.Exceptions;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Exceptions
{
  public class ControllerNameException : AldevelSearchProviderException
  {
    public ControllerNameException()
    {
    }

    public ControllerNameException(string p_Message) : base(p_Message)
    {
    }
  }
}
