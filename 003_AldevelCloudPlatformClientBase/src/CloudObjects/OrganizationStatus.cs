using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
    /// <summary>
    /// Describes the status of an organization.
    /// </summary>
    public class OrganizationStatus : AbstractCloudObject
    {
        /// <summary>
        /// A parameter that indicates if the organization can be edited or not.
        /// </summary>
        public const string READONLY_PARAMETER_NAME = "readOnly";

        /// <summary>
        /// A parameter that indicates if the organization is under a support provider umbrella.
        /// </summary>
        public const string SUPPORT_ACTIVATED_PARAMETER_NAME = "supportActivated";

        /// <summary>
        /// A parameter that contains the provisioning status of the organization.
        /// </summary>
        public const string PROVISIONING_STATUS_PARAMETER_NAME = "provisioningStatus";

        /// <summary>
        /// A parameter that indicates if the organization is paused.
        /// </summary>
        public const string PAUSED_PARAMETER_NAME = "paused";

        /// <summary>
        /// A parameter that contains the pause state of the organization.
        /// </summary>
        public const string PAUSE_STATUE_PARAMETER_NAME = "pauseState";
        
        /// <summary>
        /// Indicates if the organization can be edited or not.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                // Defaults to true, so a missing "readOnly" entry reads as not editable.
                return GetProperty(READONLY_PARAMETER_NAME, true);
            }
            set
            {
                SetProperty(READONLY_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Indicates if the organization is under a support provider umbrella.
        /// </summary>
        public bool SupportActivated
        {
            get
            {
                return GetProperty(SUPPORT_ACTIVATED_PARAMETER_NAME, false);
            }
            set
            {
                SetProperty(SUPPORT_ACTIVATED_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Indicates if the organization initial provisioning was done and if a provisioning procedure is ongoing.
        /// </summary>
        public OrganizationProvisioningStatus ProvisioningStatus
        {
            get
            {
                // A missing entry gives a fresh, unattached object each time, and changes to it
                // are not stored until it is assigned back.
                return GetProperty(PROVISIONING_STATUS_PARAMETER_NAME, new OrganizationProvisioningStatus());
            }
            set
            {
                SetProperty(PROVISIONING_STATUS_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Indicates if an organization is paused or not.
        /// </summary>
        public bool Paused
        {
            get
            {
                // Defaults to true, so an organization without a "paused" entry reads as paused.
                return GetProperty(PAUSED_PARAMETER_NAME, true);
            }
            set
            {
                SetProperty(PAUSED_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Indicates the pause status of an organization.
        /// </summary>
        public string PauseState
        {
            get
            {
                // Key constant name is spelled "STATUE", but the stored key is "pauseState".
                return GetProperty(PAUSE_STATUE_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(PAUSE_STATUE_PARAMETER_NAME, value);
            }
        }
    }
}
