/*
 * Declares a factory whose Create method yields an IActivateInstanceValidator instance.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    public interface IActivateInstanceValidatorFactory
    {
        IActivateInstanceValidator Create();
    }
}
