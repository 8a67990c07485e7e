using System.Net;
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    /// <summary>
    /// SecurityProviderCreationDeniedException is thrown whenever the instance of configuration service cannot create a new security provider because the number of security providers has reached the limit.
    /// </summary>
    public class SecurityProviderCreationDeniedException : AldevelApiException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityProviderCreationDeniedException"/> class.
        /// </summary>
        /// <param name="p_Message">The error details to be shown in the error response.</param>
        public SecurityProviderCreationDeniedException(string p_Message)
            : base(HttpStatusCode.PreconditionFailed, "INVALID_NUMBER_OF_SECURITY_PROVIDERS", p_Message)
        {
        }
    }
}
