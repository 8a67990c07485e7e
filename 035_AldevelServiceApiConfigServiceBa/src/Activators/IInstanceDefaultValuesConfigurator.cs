/*
 * Declares one parameterless, void operation for configuring an instance's default values.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    public interface IInstanceDefaultValuesConfigurator
    {
        void ConfigureDefaultValues();
    }
}
