/*
 * Wraps the list of external fields returned by the API.
 */
using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  internal class ExternalFieldsBaseModel
  {
    internal IList<ExternalFieldBaseModel> ExternalFields { get; set; }
  }
}
