/*
 * Contract for the checks run before an instance is activated.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    public interface IActivateInstanceValidator
    {
        void Validate();
    }
}
