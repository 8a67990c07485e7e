/*
 * Exception thrown by the versioned metadata retriever when no version segment can be found in a
 * controller's namespace.
 */
using Aldevel.Framework.Exceptions;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Exceptions
{
  public class NamespaceNameException : AldevelSearchProviderException
  {
    public NamespaceNameException()
    {
    }

    public NamespaceNameException(string p_Message) : base(p_Message)
    {
    }
  }
}
