/*
 * Farm settings: Name as stored in the configuration file, and EffectiveName as read from the
 * loaded configuration.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Farm
{
  [ExcludeFromCodeCoverage]
  internal class FarmConfigurationValues
  {
    public string Name { get; set; }

    public string EffectiveName { get; set; }
  }
}
