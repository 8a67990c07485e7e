/*
 * Changes the set of included fields by name, either by adding and removing names or by replacing
 * the whole set, and returns the resulting included fields.
 */
using System.Collections.Generic;
using Aldevel.Service.Api.IndexServiceBase.Configuration;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  internal interface IFieldServiceUpdater
  {
    IList<IncludeFieldValueBaseModel> UpdateIncludeFieldsByName(IEnumerable<string> p_AddedIncludeFieldsNames, IEnumerable<string> p_RemovedIncludeFieldsNames);

    IList<IncludeFieldValueBaseModel> SetIncludeFieldsByName(IEnumerable<string> p_IncludeFieldsByName);
  }
}
