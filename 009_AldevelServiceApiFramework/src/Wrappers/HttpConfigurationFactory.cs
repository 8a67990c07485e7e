/*
 * Creates IHttpConfiguration wrappers, either around a given Web API configuration or around the
 * global one.
 */
using System.Web.Http;

using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.Framework.Wrappers
{
    public class HttpConfigurationFactory : IHttpConfigurationFactory
    {
        public IHttpConfiguration CreateHttpConfigurationWrapper(HttpConfiguration p_Configuration)
        {
            Precondition.NotNull(p_Configuration, () => p_Configuration);

            return new HttpConfigurationWrapper(p_Configuration);
        }

        /// <summary>
        /// Each call returns a new wrapper, but every wrapper shares the same process-wide
        /// GlobalConfiguration instance.
        /// </summary>
        public IHttpConfiguration CreateGlobalHttpConfigurationWrapper()
        {
            return CreateHttpConfigurationWrapper(GlobalConfiguration.Configuration);
        }
    }
}
