using System.Collections.Generic;
using System.Linq;
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Fields
{
    /// <summary>
    /// Add and remove lists are both optional, and either may be null.
    /// </summary>
    public class UpdateIncludeFieldsRequest
    {
        /// <summary>
        /// The list of include fields that must be added.
        /// </summary>
        public IEnumerable<IncludeField> AddedIncludeFields { get; set; }

        /// <summary>
        /// The list of include fields that must be removed.
        /// </summary>
        public IEnumerable<IncludeField> RemovedIncludeFields { get; set; }


        /// <summary>
        /// Hidden from Swagger because it is computed. It is true only when a list is non-null and
        /// non-empty, so empty or null lists count as no change.
        /// </summary>
        [ExcludeFromSwagger]
        public bool ContainsChanges { get { return (AddedIncludeFields != null && AddedIncludeFields.Any()) || (RemovedIncludeFields != null && RemovedIncludeFields.Any()); } }
    }

    /// <summary>
    /// Include field identified by name only.
    /// </summary>
    public class IncludeField
    {
        /// <summary>
        /// The name of the include field.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Replaces the include field list as a whole instead of adding or removing entries.
    /// </summary>
    public class SetFieldsRequest
    {
        /// <summary>
        /// The list that must be set.
        /// </summary>
        public IEnumerable<IncludeField> IncludeFields { get; set; }
    }
}
