/*
 * Supplies a Sitecore query that selects every Profile-template item beneath the marketing control
 * panel's profiles folder.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.CNL;

namespace Aldevel.Analytics
{
  public class ProfilesQueryBuilder : IProfilesQueryBuilder
  {
    private const string PROFILES_QUERY
      = "/sitecore/system/marketing control panel/profiles//*[@@TemplateName='Profile']";

    private readonly SitecoreVersionResolver m_SitecoreVersionResolver;

    public ProfilesQueryBuilder() : this(new SitecoreVersionResolver())
    {
    }

    public ProfilesQueryBuilder(SitecoreVersionResolver p_VersionResolver)
    {
      Precondition.NotNull(() => p_VersionResolver);

      m_SitecoreVersionResolver = p_VersionResolver;
    }

    public string BuildProfilesQuery()
    {
      return PROFILES_QUERY;
    }
  }
}
