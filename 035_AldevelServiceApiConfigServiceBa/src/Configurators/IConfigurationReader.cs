/*
 * Declares a reader of T that the out modifier makes covariant.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Configurators
{
    internal interface IConfigurationReader<out T> : IConfigurator
    {
        T Read();
    }
}
