using System.Net;
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    /// <summary>
    /// InvalidOrganizationTypeException is thrown whenever the instance of configuration service is configured with an invalid organization.
    /// </summary>
    public class InvalidOrganizationTypeException : AldevelApiException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidOrganizationTypeException"/> class.
        /// </summary>
        /// <param name="p_Message">The error details to be shown in the error response.</param>
        public InvalidOrganizationTypeException(string p_Message)
            : base(HttpStatusCode.PreconditionFailed, "INVALID_ORGANIZATION_TYPE", p_Message)
        {
        }
    }
}
