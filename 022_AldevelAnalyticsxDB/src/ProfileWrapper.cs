using System;
using Aldevel.Framework.CNL;
using Sitecore.Analytics.Tracking;

namespace Aldevel.Analytics.xDB
{
  /// <summary>
  /// Class to wrap a Sitecore profile.
  /// </summary>
  public class ProfileWrapper : IProfile
  {
    /// <summary>
    /// Gets the pattern ID.
    /// </summary>
    /// <value>
    /// The pattern ID.
    /// </value>
    public string PatternId
    {
      get
      {
        // The id is exposed as a string so callers need no Sitecore id type.
        return m_Profile.PatternId.ToString();
      }
    }

    /// <summary>
    /// Gets the pattern name.
    /// </summary>
    /// <value>
    /// The pattern name.
    /// </value>
    public string PatternName
    {
      get
      {
        return m_Profile.PatternLabel;
      }
    }

    /// <summary>
    /// Gets the name of the profile.
    /// </summary>
    /// <value>
    /// The name of the profile.
    /// </value>
    public string ProfileName
    {
      get
      {
        return m_Profile.ProfileName;
      }
    }

    private readonly Profile m_Profile;


    /// <summary>
    /// Constructor that accepts a Sitecore profile.
    /// </summary>
    /// <param name="p_Profile">The Sitecore profile to wrap.</param>
    /// <exception cref="ArgumentNullException">If the profile is null</exception>
    public ProfileWrapper( Profile p_Profile )
    {
      // A null profile fails here, which keeps the getters below from ever dereferencing null.
      Precondition.NotNull( p_Profile, () => p_Profile );
      m_Profile = p_Profile;
    }
  }
}
