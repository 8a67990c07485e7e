/*
 * Returns the registered critical errors as a list of base models for the API.
 */
using System.Collections.Generic;
using Aldevel.Service.Api.IndexServiceBase.Fetchers.Models;

namespace Aldevel.Service.Api.IndexServiceBase.Fetchers
{
  internal interface ICriticalExceptionsFetcher
  {
    IList<CriticalExceptionBaseModel> GetCriticalExceptions();
  }
}
