/*
 * Builds the Web API message handler pipeline: the given delegating handlers are chained by
 * HttpClientFactory.CreatePipeline around an HttpControllerDispatcher made from the wrapped
 * configuration, so a request passes through each handler before it is dispatched to a controller.
 */
using Aldevel.Framework.CNL;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http.Dispatcher;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.MessageHandlers
{
	public class HttpMessageHandlerFactory : IHttpMessageHandlerFactory
	{
		public HttpMessageHandler Create(IHttpConfiguration p_Configuration, IEnumerable<DelegatingHandler> p_DelegatingHandlers)
		{
			Precondition.NotNull(p_Configuration, () => () => p_Configuration);
			Precondition.NotNull(p_DelegatingHandlers, () => () => p_DelegatingHandlers);
			
			// CreatePipeline puts the first handler in the sequence outermost, so the order of
			// p_DelegatingHandlers is the order in which requests reach them.
			return HttpClientFactory.CreatePipeline(
				new HttpControllerDispatcher(p_Configuration.Configuration),
				p_DelegatingHandlers
			);
		}
	}
}
