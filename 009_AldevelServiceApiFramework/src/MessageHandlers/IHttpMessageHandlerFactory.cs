/*
 * Contract for combining a configuration and a sequence of delegating handlers into one
 * HttpMessageHandler.
 */
using System.Collections.Generic;
using System.Net.Http;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.MessageHandlers
{
  public interface IHttpMessageHandlerFactory
  {
    HttpMessageHandler Create(IHttpConfiguration p_Configuration, IEnumerable<DelegatingHandler> p_DelegatingHandlers);
  }
}
