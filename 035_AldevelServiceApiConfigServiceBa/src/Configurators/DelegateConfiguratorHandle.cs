/*
 * Wraps an action so that a configurator can validate now and write later. Every call to Apply
 * runs the action again, and exceptions from the action pass straight to the caller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators
{
  [ExcludeFromCodeCoverage]
  internal class DelegateConfiguratorHandle : IConfiguratorHandle
  {
    #region Members

    private readonly Action m_Action;

    #endregion

    #region Constructors

    public DelegateConfiguratorHandle(Action p_Action)
    {
      Precondition.NotNull(p_Action, () => () => p_Action);

      m_Action = p_Action;
    }

    #endregion

    #region Implementation of IConfiguratorHandle

    public void Apply()
    {
      m_Action.Invoke();
    }

    #endregion
  }
}
