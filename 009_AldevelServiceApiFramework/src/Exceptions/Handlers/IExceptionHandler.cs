/*
 * Contract for mapping an exception raised while serving a request to the HTTP reply.
 */
using System;
using System.Net.Http;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.Exceptions.Handlers
{
  public interface IExceptionHandler
  {
    HttpResponseMessage HandleResponseMessage(System.Exception p_Exception, IHttpRequestMessage p_Request);
  }
}
