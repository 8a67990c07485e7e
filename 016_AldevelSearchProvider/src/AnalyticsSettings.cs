/*
 * Reports whether analytics are enabled by reading the xDB-enabled flag from Aldevel settings. The
 * public constructor builds those settings over a SettingsWrapper; the internal one accepts them
 * injected.
 */
using System.Linq.Expressions;

using Aldevel.Analytics;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider
{
  public class AnalyticsSettings : IAnalyticsSettings
  {
    private readonly IAldevelSettings m_AldevelSettings;

    public AnalyticsSettings() : this(new AldevelSettings(new SettingsWrapper()))
    {
      
    }

    internal AnalyticsSettings(IAldevelSettings p_AldevelSettings)
    {
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
      m_AldevelSettings = p_AldevelSettings;
    }

    public bool Enabled { get { return m_AldevelSettings.XdbEnabled; } }
  }
}
