using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
    /// <summary>
    /// Describes the status of the cloud platform.
    /// </summary>
    public class PlatformStatus : AbstractCloudObject
    {
        /// <summary>
        /// A parameter that indicates the health of the platform root.
        /// </summary>
        public const string STATUS_PARAMETER_NAME = "status";

        /// <summary>
        /// The platform counts as healthy only when the status is exactly "UP", which differs from
        /// the organization's "HEALTHY".
        /// </summary>
        public const string STATUS_HEALTHY = "UP";

        /// <summary>
        /// Indicates the platform root is UP and wating for some job to do.
        /// </summary>
        public bool IsHealthy
        {
            get
            {
                // An empty or missing status reads as not healthy.
                return Status == STATUS_HEALTHY;
            }
        }

        /// <summary>
        /// Gets or sets the status of the cloud platform.
        /// </summary>
        public string Status
        {
            get
            {
                return GetProperty(STATUS_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(STATUS_PARAMETER_NAME, value);
            }
        }
    }
}
