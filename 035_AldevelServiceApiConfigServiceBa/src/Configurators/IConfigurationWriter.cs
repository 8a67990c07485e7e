/*
 * Declares a contravariant writer whose Write returns an IConfiguratorHandle exposing a separate
 * Apply.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Configurators
{
    internal interface IConfigurationWriter<in T> : IConfigurator
    {
        IConfiguratorHandle Write(T p_ConfigurationValues);
    }
}
