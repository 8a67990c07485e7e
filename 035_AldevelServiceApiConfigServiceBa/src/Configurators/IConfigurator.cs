namespace Aldevel.Service.Api.ConfigServiceBase.Configurators
{
    /// <summary>
    /// Common base of the configuration readers and writers.
    /// </summary>
    internal interface IConfigurator
    {
    }
}
