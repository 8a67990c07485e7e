using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Fields
{
    /// <summary>
    /// Include field described by name, a GUID held as a string, and its UI display name.
    /// </summary>
    public class IncludeFieldValueModel
    {
        /// <summary>
        /// The name of the include field.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// The guid of the include field
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// The name of the field used by the Aldevel UI to display.
        /// </summary>
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// Returns the resulting include field list across all indexes after an update.
    /// </summary>
    public class UpdateIncludeFieldsResponse
    {
        /// <summary>
        /// The updated list of include fields between all the indexes.
        /// </summary>
        public IList<IncludeFieldValueModel> IncludeFields { get; set; }
    }
}
