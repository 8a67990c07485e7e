using System.Net;
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    /// <summary>
    /// OrganizationNotConfiguredException is thrown whenever the organization ID or the API key of the instance of configuration service is not set.
    /// </summary>
    public class OrganizationNotConfiguredException : AldevelApiException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrganizationNotConfiguredException"/> class.
        /// </summary>
        /// <param name="p_Message">The error details to be shown in the error response.</param>
        public OrganizationNotConfiguredException(string p_Message)
            : base(HttpStatusCode.PreconditionFailed, "ORGANIZATION_NOT_CONFIGURED", p_Message)
        {
        }
    }
}
