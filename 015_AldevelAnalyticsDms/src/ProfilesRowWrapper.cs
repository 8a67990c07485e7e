using Aldevel.Framework.CNL;
using Sitecore.Analytics.Data.DataAccess.DataSets;

namespace Aldevel.Analytics.Dms
{
  /// <summary>
  /// Wrapper around sitecore's ProfilesRow
  /// </summary>
  public class ProfilesRowWrapper : IProfile
  {
    /// <summary>
    /// profile row to wrap
    /// </summary>
    private readonly VisitorDataSet.ProfilesRow m_ProfilesRow;

    /// <summary>
    /// Gets the pattern id.
    /// </summary>
    /// <value>
    /// The pattern id.
    /// </value>
    public string PatternId
    {
      get
      {
        // The id is given out as text, so callers never depend on the row's id type.
        return m_ProfilesRow.PatternId.ToString();
      }
    }

    /// <summary>
    /// Gets the name of the pattern.
    /// </summary>
    /// <value>
    /// The name of the pattern.
    /// </value>
    public string PatternName
    {
      get
      {
        // The label is handed back as the pattern name unchanged, so null or empty passes straight
        // through.
        return m_ProfilesRow.PatternLabel;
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
      // GetProfile matches against this value ignoring case, so two profiles differing only in
      // case cannot both be found by name.
      get { return m_ProfilesRow.ProfileName; }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProfilesRowWrapper"/> class.
    /// </summary>
    /// <param name="p_ProfilesRow">The row to wrap.</param>
    public ProfilesRowWrapper(VisitorDataSet.ProfilesRow p_ProfilesRow)
    {
      // Checked once here, so the members above may use the row without testing it for null.
      Precondition.NotNull(p_ProfilesRow, () => () => p_ProfilesRow);
      m_ProfilesRow = p_ProfilesRow;
    }
  }
}
