using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Fields
{
    /// <summary>
    /// Same shape as UpdateIncludeFieldsResponse, returned after a full replacement of the list.
    /// </summary>
    public class SetFieldsResponse
    {
        /// <summary>
        /// The updated list of include fields between all indexes.
        /// </summary>
        public IList<IncludeFieldValueModel> IncludeFields { get; set; }
    }

}
