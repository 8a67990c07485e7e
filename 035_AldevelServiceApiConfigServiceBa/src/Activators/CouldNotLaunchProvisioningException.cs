using System.Net;
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    /// <summary>
    /// CouldNotLaunchProvisioningException is thrown whenever the instance of configuration service cannot launch a Aldevel sections provisioning.
    /// </summary>
    public class CouldNotLaunchProvisioningException : AldevelApiException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CouldNotLaunchProvisioningException"/> class.
        /// </summary>
        /// <param name="p_ErrorDetails">The error details to be shown in the error response.</param>
        public CouldNotLaunchProvisioningException(string p_ErrorDetails)
            : this("SERVER_ERROR", p_ErrorDetails)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CouldNotLaunchProvisioningException"/> class.
        /// </summary>
        /// <param name="p_ErrorCode">The error code to be shown in the error response.</param>
        /// <param name="p_ErrorDetails">The error details to be shown in the error response.</param>
        public CouldNotLaunchProvisioningException(string p_ErrorCode, string p_ErrorDetails)
            : base(HttpStatusCode.PreconditionFailed, p_ErrorCode, p_ErrorDetails)
        {
        }
    }
}
