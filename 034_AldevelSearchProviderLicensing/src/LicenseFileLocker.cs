/*
 * Runs supplied actions one at a time under a single static lock, which every instance shares.
 */
using System;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Licensing
{
  public class LicenseFileLocker : ILicenseFileLocker
  {
    #region Static Fields

    private static readonly object s_LockObject = new object();

    #endregion

    #region Public Methods

    public void ExecuteAction(Action p_Action)
    {
      Precondition.NotNull( p_Action, () => () => p_Action );

      lock ( s_LockObject )
      {
        p_Action.Invoke();
      }
    }

    #endregion
  }
}
