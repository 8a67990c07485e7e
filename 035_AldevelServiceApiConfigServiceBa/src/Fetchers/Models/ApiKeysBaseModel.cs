/*
 * Groups two keys, one for configuration and one for search. Either can be null, since neither is
 * initialized here.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models
{
  [ExcludeFromCodeCoverage]
  internal class ApiKeysBaseModel
  {
    #region Properties

    internal ApiKeyBaseModel ConfigurationApiKey { get; set; }

    internal ApiKeyBaseModel SearchApiKey { get; set; }

    #endregion
  }
}
