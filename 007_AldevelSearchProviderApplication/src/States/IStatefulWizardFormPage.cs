/*
 * Lets a wizard form page receive its current state, contravariant in T.
 */
namespace Aldevel.SearchProvider.Applications.States
{
    public interface IStatefulWizardFormPage<in T> where T : IWizardState
    {
        void SetCurrentState(T p_CurrentState);
    }
}
