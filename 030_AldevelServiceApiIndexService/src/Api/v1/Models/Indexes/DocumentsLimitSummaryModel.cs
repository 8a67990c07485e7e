namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Indexes
{
    /// <summary>
    /// Provides a summary of the license document number limit.
    /// </summary>
    public class DocumentsLimitSummaryModel
    {
        /// <summary>
        /// The document number limit from the license.
        /// </summary>
        public long LicenseDocumentLimit { get; internal set; }

        /// <summary>
        /// The total number of documents for the organization.
        /// </summary>
        public long OrganizationDocumentCount { get; internal set; }
    }
}
