/*
 * Contract exposing whether analytics is enabled as a read-only flag.
 */
namespace Aldevel.UI.Components.Helpers
{
  public interface IAnalyticsResolver
  {
    #region Properties

    bool AnalyticsEnabled { get; }

    #endregion Properties
  }
}
