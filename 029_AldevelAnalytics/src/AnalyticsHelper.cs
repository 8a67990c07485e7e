/*
 * Reports whether analytics are enabled through an injected settings object, by default the one
 * AnalyticsSettingsProvider builds, and phrases a result count as short English text.
 */
using System.Globalization;
using Aldevel.Framework.CNL;

namespace Aldevel.Analytics
{
  public class AnalyticsHelper : IAnalyticsHelper
  {
    private readonly IAnalyticsSettings m_AnalyticsSettings;

    public AnalyticsHelper() : this(AnalyticsSettingsProvider.GetInstance())
    {
    }

    internal AnalyticsHelper(IAnalyticsSettings p_AnalyticsSettings)
    {
      Precondition.NotNull(() => p_AnalyticsSettings);

      m_AnalyticsSettings = p_AnalyticsSettings;
    }

    public bool AreAnalyticsEnabled()
    {
      return m_AnalyticsSettings.Enabled;
    }

    public string GetNumberOfResultsAsText(int p_NumberOfResults)
    {
      // A count of 0 gives "No results", 1 gives "1 result" and 12 gives "12 results", with digits
      // in invariant form.
      return (p_NumberOfResults == 0
        ? "No"
        : p_NumberOfResults.ToString(NumberFormatInfo.InvariantInfo)) + " " +
        (p_NumberOfResults == 1 ? "result" : "results");
    }
  }
}
