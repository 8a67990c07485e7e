/*
 * Apply does nothing, so applying this handle leaves every file unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators
{
  [ExcludeFromCodeCoverage]
  internal class VoidConfiguratorHandle : IConfiguratorHandle
  {
    #region Implementation of IConfiguratorHandle

    public void Apply()
    {
    }

    #endregion
  }
}
