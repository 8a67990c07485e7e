using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Organizations
{
  /// <summary>
  /// An organization's content limit and its current count.
  /// </summary>
  public class OrganizationContentLimitsDetails : AbstractCloudObject
  {
    #region Constants

    public const string LIMIT_PARAMETER_NAME = "limit";
    public const string ACTUAL_COUNT_PARAMETER_NAME = "actualCount";

    #endregion

    #region Attributes

    public long Limit
    {
      // Returns 0 when the key is absent. A count of 0 and a missing value read the same.
      get { return GetProperty(LIMIT_PARAMETER_NAME, 0); }
      set { SetProperty(LIMIT_PARAMETER_NAME, value); }
    }
    public long ActualCount
    {
      get { return GetProperty(ACTUAL_COUNT_PARAMETER_NAME, 0); }
      set { SetProperty(ACTUAL_COUNT_PARAMETER_NAME, value); }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// The default constructor for a OrganizationContentLimitsDetails.
    /// </summary>
    public OrganizationContentLimitsDetails()
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="OrganizationContentLimitsDetails"/> class.
    /// </summary>
    /// <param name="p_Dictionary">The dictionary to copy inside this <see cref="OrganizationContentLimitsDetails"/>.</param>
    public OrganizationContentLimitsDetails(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    {}

    #endregion
  }
}
