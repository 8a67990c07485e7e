/*
 * Exception based on AldevelSearchProviderException that carries either no message or a message
 * supplied by the caller.
 */
using Aldevel.Framework.Exceptions;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Exceptions
{
  public class HttpVerbAttributeException : AldevelSearchProviderException
  {
    public HttpVerbAttributeException()
    {
    }

    public HttpVerbAttributeException(string p_Message) : base(p_Message)
    {
    }
  }
}
