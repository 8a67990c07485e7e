/*
 * Declares an activation query plus normal and forced activation, both returning
 * ActivatedInstanceState.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    public interface IInstanceActivator
    {
        bool IsActivated();
        ActivatedInstanceState Activate();
        ActivatedInstanceState ForceActivate();
    }
}
