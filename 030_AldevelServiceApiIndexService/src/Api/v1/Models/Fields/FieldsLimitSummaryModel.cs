namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Fields
{
    /// <summary>
    /// Provides a summary of the field number limit.
    /// </summary>
    public class FieldsLimitSummaryModel
    {
        /// <summary>
        /// The field number limit from the license.
        /// </summary>
        public int LicenseFieldsLimit { get; internal set; }

        /// <summary>
        /// The total number of fields for the instance.
        /// </summary>
        public int InstanceFieldsCount { get; internal set; }

        /// <summary>
        /// The total number of fields for the organization.
        /// </summary>
        public int OrganizationFieldsCount { get; internal set; }

        /// <summary>
        /// The number of unused fields for the organization.
        /// </summary>
        public int UnusedFieldsCount { get; internal set; }
    }
}
