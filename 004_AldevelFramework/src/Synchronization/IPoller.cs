namespace Aldevel.Framework.Synchronization
{
  /// <summary>
  /// Allows an asynchronous action to be waited upon to completion via interface abstraction.
  /// </summary>
  public interface IPoller
  {
    #region Methods

    /// <summary>
    /// Waits until the action has returned true.
    /// </summary>
    void WaitUntilComplete();

    #endregion
  }
}
