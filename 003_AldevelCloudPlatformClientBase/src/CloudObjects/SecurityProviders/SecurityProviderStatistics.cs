using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// Synchronization statistics of one security provider.
  /// </summary>
  public class SecurityProviderStatistics : AbstractCloudObject
  {
    #region Constants

    private const string NUMBER_OF_ENTITIES_BY_STATE_PARAMETER_NAME = "numberOfEntitiesByState";
    /// <summary>
    /// Stored under its own key. This class does not derive it from
    /// NumberOfEntitiesByStates.InError.
    /// </summary>
    private const string NUMBER_OF_ENTITIES_IN_ERROR_PARAMETER_NAME = "numberOfEntitiesInError";
    private const string TOTAL_NUMBER_OF_ENTITIES_PARAMETER_NAME = "totalNumberOfEntities";

    #endregion

    #region Attributes

    /// <summary>
    /// Statistics showing the number of entity being synchronised and their state.
    /// </summary>
    public SecurityProviderEntitiesByState NumberOfEntitiesByStates
    {
      // When the key is absent, a new instance is returned whose counts all read 0.
      get { return GetProperty(NUMBER_OF_ENTITIES_BY_STATE_PARAMETER_NAME, new SecurityProviderEntitiesByState()); }
      set { SetProperty(NUMBER_OF_ENTITIES_BY_STATE_PARAMETER_NAME, value); }
    }
    /// <summary>
    /// The number of entities in error for this security provider.
    /// </summary>
    public int NumberOfEntitiesInError
    {
      get { return GetProperty(NUMBER_OF_ENTITIES_IN_ERROR_PARAMETER_NAME, 0); }
      set { SetProperty(NUMBER_OF_ENTITIES_IN_ERROR_PARAMETER_NAME, value); }
    }
    /// <summary>
    /// The total number of entities for this security provider.
    /// </summary>
    public int TotalNumberOfEntities
    {
      // Defaults to 0. This class does not check it against the sum of the per-state counts.
      get { return GetProperty(TOTAL_NUMBER_OF_ENTITIES_PARAMETER_NAME, 0); }
      set { SetProperty(TOTAL_NUMBER_OF_ENTITIES_PARAMETER_NAME, value); }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// The default constructor for a SecurityProviderStatistics.
    /// </summary>
    public SecurityProviderStatistics()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityProviderStatistics"/> class.
    /// </summary>
    /// <param name="p_Dictionary">The dictionary to copy inside this <see cref="SecurityProviderStatistics"/>.</param>
    public SecurityProviderStatistics(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    {
    }

    #endregion
  }
}
