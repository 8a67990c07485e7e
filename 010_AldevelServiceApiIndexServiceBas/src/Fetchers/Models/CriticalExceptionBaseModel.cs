/*
 * Carries one critical error: its code, its user-facing message and when it last occurred.
 */
using System;

namespace Aldevel.Service.Api.IndexServiceBase.Fetchers.Models
{
  internal class CriticalExceptionBaseModel
  {
    internal string ErrorCode { get; set; }
    internal string FriendlyErrorMessage { get; set; }
    internal DateTime LastOccurrence { get; set; }
  }
}
