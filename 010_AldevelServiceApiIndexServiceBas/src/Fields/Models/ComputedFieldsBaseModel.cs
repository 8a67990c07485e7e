/*
 * Wraps a list of computed field descriptions as one container.
 */
using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  internal class ComputedFieldsBaseModel
  {
    internal IList<ComputedFieldBaseModel> ComputedFields { get; set; }
  }
}
