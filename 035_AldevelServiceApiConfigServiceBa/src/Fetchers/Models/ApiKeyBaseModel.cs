/*
 * One API key with its identifier, display name, description and key value. Every property is
 * internal to this assembly.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models
{
  [ExcludeFromCodeCoverage]
  internal class ApiKeyBaseModel
  {
    #region Properties

    internal string Description { get; set; }

    internal string Value { get; set; }

    internal string Id { get; set; }

    internal string DisplayName { get; set; }

    #endregion
  }
}
