using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Sitecore.Analytics.Data.DataAccess.DataSets;

namespace Aldevel.Analytics.Dms
{
  /// <summary>
  /// Wrapper around sitecore's VisitsRow 
  /// </summary>
  public class VisitsRowWrapper : ICurrentVisit
  {
    /// <summary>
    /// Visit tow wrapped
    /// </summary>
    private readonly VisitorDataSet.VisitsRow m_VisitsRow;

    /// <summary>
    /// Initializes a new instance of the <see cref="VisitsRowWrapper"/> class.
    /// </summary>
    /// <param name="p_VisitsRow">The row to wrap.</param>
    public VisitsRowWrapper(VisitorDataSet.VisitsRow p_VisitsRow)
    {
      // Checked once here, so the members below may use the row without testing it for null.
      Precondition.NotNull(p_VisitsRow, () => () => p_VisitsRow);
      m_VisitsRow = p_VisitsRow;
    }

    /// <summary>
    /// Gets the profiles for the visit.
    /// </summary>
    /// <value>
    /// The profiles.
    /// </value>
    public IEnumerable<IProfile> Profiles
    {
      get
      {
        // Lazy: a fresh set of wrappers is made on each enumeration, so matches found by reference
        // differ between passes.
        return m_VisitsRow.Profiles.Select(profile => new ProfilesRowWrapper(profile));
      }
    }

    /// <summary>
    /// Gets the visit id.
    /// </summary>
    /// <value>
    /// The visit id.
    /// </value>
    public System.Guid VisitId
    {
      get
      {
        return m_VisitsRow.VisitId;
      }
    }

    /// <summary>
    /// Gets the user position.
    /// </summary>
    /// <value>
    /// The user position.
    /// </value>
    public IUserPosition UserPosition
    {
      get
      {
        // A new position object is built on each read from the row's current latitude and
        // longitude, so later changes to the row show up on the next read.
        return new UserPosition(m_VisitsRow.Latitude, m_VisitsRow.Longitude);
      }
    }

    /// <summary>
    /// Gets the country.
    /// </summary>
    /// <value>
    /// The country.
    /// </value>
    public string Country
    {
      get
      {
        return m_VisitsRow.Country;
      }
    }
  }
}
