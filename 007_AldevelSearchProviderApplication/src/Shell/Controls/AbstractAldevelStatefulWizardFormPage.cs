using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Applications.States;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  /// <summary>
  /// Provides base class for <see cref="AldevelWizardFormPage"/> that require state shared between all the Sitecore Wizard form pages.
  /// </summary>
  /// <typeparam name="TState">
  /// The type of the state.
  /// </typeparam>
  public abstract class AbstractAldevelStatefulWizardFormPage<TState> : AldevelWizardFormPage, IStatefulWizardFormPage<TState> where TState : IWizardState
  {
    #region Properties

    /// <summary>
    /// Set only through SetCurrentState; null until then.
    /// </summary>
    protected TState CurrentState { get; private set; }
    #endregion

    #region IStatefulWizardFormPage<TState> members

    public void SetCurrentState(TState p_CurrentState)
    {
      // A null state is rejected so pages can use CurrentState without checking it.
      Precondition.NotNull(() => p_CurrentState);

      CurrentState = p_CurrentState;
    }
    #endregion
  }
}
