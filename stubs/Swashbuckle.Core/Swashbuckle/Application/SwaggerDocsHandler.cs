// Stand-in for Swashbuckle's Swashbuckle.Application.SwaggerDocsHandler: answers the document route with the JSON document of the requested version.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Newtonsoft.Json;
using Swashbuckle.Swagger;

namespace Swashbuckle.Application
{
    public class SwaggerDocsHandler : HttpMessageHandler
    {
        private readonly SwaggerDocsConfig m_DocsConfig;
        private readonly HttpConfiguration m_HttpConfig;
        private ISwaggerProvider m_Provider;

        public SwaggerDocsHandler(SwaggerDocsConfig docsConfig, HttpConfiguration httpConfig)
        {
            m_DocsConfig = docsConfig;
            m_HttpConfig = httpConfig;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The provider is built on the first request and then kept, so the filters are created
            // only once; Swashbuckle gets a provider from the config on each request.
            m_Provider = m_Provider ?? m_DocsConfig.GetSwaggerProvider(m_HttpConfig);
            string apiVersion = (string) request.GetRouteData().Values["apiVersion"];
            string rootUrl = request.RequestUri.GetLeftPart(UriPartial.Authority) + (request.GetRequestContext()?.VirtualPathRoot ?? "/").TrimEnd('/');
            SwaggerDocument document;
            try {
                document = m_Provider.GetSwagger(rootUrl, apiVersion);
            } catch (KeyNotFoundException e) {
                return Task.FromResult(request.CreateErrorResponse(HttpStatusCode.NotFound, e.Message));
            }
            string json = JsonConvert.SerializeObject(document, m_DocsConfig.IsPrettyPrinted ? Formatting.Indented : Formatting.None,
                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") });
        }
    }
}
