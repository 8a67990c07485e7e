/*
 * Holds counts of security provider entities by synchronisation state, each stored in the
 * inherited property store under an upper-case state key, with 0 as the fallback passed on reads.
 * SecurityProviderStatistics exposes an instance of this class as NumberOfEntitiesByStates.
 */
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  public class SecurityProviderEntitiesByState : AbstractCloudObject
  {
    #region Constants
    /// <summary>
    /// These keys are private and upper-case, unlike the camel-case keys in sibling classes, and
    /// they must match the state names exactly as stored.
    /// </summary>
    private const string DISABLED_PARAMETER_NAME = "DISABLED";
    private const string IN_ERROR_PARAMETER_NAME = "IN_ERROR";
    private const string NOT_UPDATED_PARAMETER_NAME = "NOT_UPDATED";
    private const string OUT_OF_DATE_PARAMETER_NAME = "OUT_OF_DATE";
    private const string UP_TO_DATE_PARAMETER_NAME = "UP_TO_DATE";
    #endregion

    #region Attributes

    public int Disabled
    {
      get { return GetProperty(DISABLED_PARAMETER_NAME, 0); }
      set { SetProperty(DISABLED_PARAMETER_NAME, value); }
    }
    public int InError
    {
      get { return GetProperty(IN_ERROR_PARAMETER_NAME, 0); }
      set { SetProperty(IN_ERROR_PARAMETER_NAME, value); }
    }
    public int NotUpdated
    {
      get { return GetProperty(NOT_UPDATED_PARAMETER_NAME, 0); }
      set { SetProperty(NOT_UPDATED_PARAMETER_NAME, value); }
    }
    public int OutOfDate
    {
      get { return GetProperty(OUT_OF_DATE_PARAMETER_NAME, 0); }
      set { SetProperty(OUT_OF_DATE_PARAMETER_NAME, value); }
    }
    public int UpToDate
    {
      get { return GetProperty(UP_TO_DATE_PARAMETER_NAME, 0); }
      set { SetProperty(UP_TO_DATE_PARAMETER_NAME, value); }
    }
    #endregion
  }
}
