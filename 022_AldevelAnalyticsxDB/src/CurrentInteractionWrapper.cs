using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Sitecore.Analytics.Tracking;

namespace Aldevel.Analytics.xDB
{
  /// <summary>
  /// Wrapper to hold current interaction data.
  /// </summary>
  public class CurrentInteractionWrapper : ICurrentVisit
  {
    /// <summary>
    /// Gets data about the current user's visit to the Sitecore instance.
    /// </summary>
    /// <value>
    /// The Sitecore interaction data.
    /// </value>
    public IEnumerable<IProfile> Profiles
    {
      // Builds a new wrapper for every profile name on each read, so callers see the profiles as
      // they stand at enumeration time.
      get
      {
        return m_CurrentInteraction.Profiles.GetProfileNames().Select( profileName => new ProfileWrapper( m_CurrentInteraction.Profiles[ profileName ] ) );
      }
    }

    public Guid VisitId
    {
      get
      {
        return m_CurrentInteraction.InteractionId;
      }
    }

    public IUserPosition UserPosition
    {
      get
      {
        UserPosition result;

        // Latitude and longitude are nullable even when geo data is present, so both must be
        // checked before reading their values.
        if ( m_CurrentInteraction.HasGeoIpData && m_CurrentInteraction.GeoData.Latitude != null && m_CurrentInteraction.GeoData.Longitude != null )
        {
          result = new UserPosition( m_CurrentInteraction.GeoData.Latitude.Value, m_CurrentInteraction.GeoData.Longitude.Value );
        }
        else
        {
          // A position with null coordinates is returned instead of null, so callers never need a
          // null check on this property.
          result = new UserPosition( null, null );
          s_Logger.Error( "Unable to retrieve geolocation data from the Sitecore instance. Please enable geolocation on your instance or switch to a different geolocation provider." );
        }

        return result;
      }
    }

    public string Country
    {
      get
      {
        // Reads geo data without checking whether any is present, unlike the position getter
        // above.
        return m_CurrentInteraction.GeoData.Country;
      }
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
    private readonly CurrentInteraction m_CurrentInteraction;


    /// <summary>
    /// Constructor that wraps the given <see cref="CurrentInteraction"/> object.
    /// </summary>
    /// <param name="p_CurrentInteraction">The Sitecore <see cref="CurrentInteraction"/> object to wrap.</param>
    /// <exception cref="ArgumentNullException">If the <see cref="CurrentInteraction"/> is null.</exception>
    public CurrentInteractionWrapper( CurrentInteraction p_CurrentInteraction )
    {
      Precondition.NotNull( p_CurrentInteraction, () => p_CurrentInteraction );
      m_CurrentInteraction = p_CurrentInteraction;
    }
  }
}
