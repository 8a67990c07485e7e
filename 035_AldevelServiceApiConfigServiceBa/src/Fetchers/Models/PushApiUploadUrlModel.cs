/*
 * Holds a single upload URL string for the push API.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models
{
  [ExcludeFromCodeCoverage]
  internal class PushApiUploadUrlModel
  {
    public string PushApiUploadUrl { get; set; }
  }
}
