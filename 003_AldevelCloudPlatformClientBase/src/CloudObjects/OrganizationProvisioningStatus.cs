using System;
using System.Collections.Generic;

using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
    /// <summary>
    /// Describes the provisioning status of an organization.
    /// </summary>
    public class OrganizationProvisioningStatus : AbstractCloudObject
    {
        /// <summary>
        /// A parameter that indicates if the initial provisioning was done.
        /// </summary>
        public const string INITIAL_PROVISIONING_DONE_PARAMETER_NAME = "initialProvisioningDone";

        /// <summary>
        /// A parameter that indicates the timestamp of the last time a provisioning was completed.
        /// </summary>
        public const string LAST_PROVISIONING_COMPLETED_DATE_PARAMETER_NAME = "lastProvisioningCompletedDate";

        /// <summary>
        /// A parameter that indicates if a provisioning is currently running.
        /// </summary>
        public const string ONGOING_PARAMETER_NAME = "ongoing";

        /// <summary>
        /// A parameter that indicates the status of the organization provisioning.
        /// </summary>
        public const string STATUS_PARAMETER_NAME = "status";

        /// <summary>
        /// Status must match this exactly; the comparison is ordinal and case-sensitive.
        /// </summary>
        public const string STATUS_HEALTHY = "HEALTHY";

        /// <summary>
        /// Indicates the status of the organization is fine.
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
        /// Indicates if the inital provisionning was done at least once.
        /// </summary>
        public bool InitialProvisioningDone
        {
            get
            {
                // A missing entry reads as false, meaning provisioning has not run.
                return GetProperty(INITIAL_PROVISIONING_DONE_PARAMETER_NAME, false);
            }
            set
            {
                SetProperty(INITIAL_PROVISIONING_DONE_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Indicates the last time a successful provisioning was completed.
        /// </summary>
        public DateTime LastProvisioningCompletedDate
        {
            get
            {
                // DateTime.MinValue means no completed provisioning has been recorded.
                return GetProperty(LAST_PROVISIONING_COMPLETED_DATE_PARAMETER_NAME, DateTime.MinValue);
            }
            set
            {
                SetProperty(LAST_PROVISIONING_COMPLETED_DATE_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Indicates if a provisioning procedure is currently ongoing.
        /// </summary>
        public bool Ongoing
        {
            get
            {
                // A missing entry reads as false, meaning no provisioning is running.
                return GetProperty(ONGOING_PARAMETER_NAME, false);
            }
            set
            {
                SetProperty(ONGOING_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets or sets the status of the organization provisioning.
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

        /// <summary>
        /// Initializes a new instance of the <see cref="OrganizationProvisioningStatus"/> class, using the default dictionary provider.
        /// </summary>
        /// <remarks>
        /// Derived classes must make sure that a public serialization constructor with the <see cref="P:Aldevel.Framework.Serialization.AbstractCloudObject.UnderlyingObject"/> parameter exists.
        /// </remarks>
        public OrganizationProvisioningStatus()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrganizationProvisioningStatus"/> class, using the specified object.
        /// </summary>
        /// <param name="p_Dictionary">Dictionary used as storage for cloud entities. Cannot be <see langword="null"/>.</param>
        /// <remarks>
        /// Derived classes must make sure that a public serialization constructor with the <see cref="P:Aldevel.Framework.Serialization.AbstractCloudObject.UnderlyingObject"/> parameter exists.
        /// </remarks>
        public OrganizationProvisioningStatus(Dictionary<string, object> p_Dictionary)
            : base(p_Dictionary)
        {
        }
    }
}
