/*
 * Factory that wraps a Swagger provider in a CachedSwaggerProvider for the named API.
 */
using System.Collections.Concurrent;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Helpers;
using Aldevel.Service.Api.Framework.Routes.Exceptions;
using Aldevel.Service.Api.Framework.Version;
using Swashbuckle.Swagger;

namespace Aldevel.Service.Api.Framework.Swagger.Providers
{
    public class CachedSwaggerProviderFactory : ISwaggerProviderFactory
    {
        #region ISwaggerProviderFactory

        public ISwaggerProvider CreateSwaggerProvider(string p_ApiName, ISwaggerProvider p_SwaggerProvider)
        {
            Precondition.NotEmpty(p_ApiName, () => p_ApiName);
            Precondition.NotNull(p_SwaggerProvider, () => p_SwaggerProvider);

            // Each call returns a new wrapper, yet all of them share CachedSwaggerProvider's
            // static cache, so equal API names reuse the same cached documents.
            return new CachedSwaggerProvider(p_ApiName, p_SwaggerProvider);
        }
        #endregion

    }
}
