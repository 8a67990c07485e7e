/*
 * Declares a handle with a single parameterless Apply, the type that IConfigurationWriter.Write
 * returns.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Configurators
{
    internal interface IConfiguratorHandle
    {
        void Apply();
    }
}
