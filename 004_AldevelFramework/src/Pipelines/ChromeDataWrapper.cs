/*
 * Adapts Sitecore ChromeData to IChromeData by forwarding each property to the wrapped instance,
 * so reads and writes act on the object Sitecore holds.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Sitecore.Web.UI.PageModes;

namespace Aldevel.Framework.Pipelines
{
  public class ChromeDataWrapper : IChromeData
  {
    private readonly ChromeData m_ChromeData;

    public IDictionary<string, object> Custom
    {
      get
      {
        return m_ChromeData.Custom;
      }
    }

    public string DisplayName
    {
      get
      {
        return m_ChromeData.DisplayName;
      }
      set
      {
        m_ChromeData.DisplayName = value;
      }
    }

    public string ExpandedDisplayName
    {
      get
      {
        return m_ChromeData.ExpandedDisplayName;
      }
      set
      {
        m_ChromeData.ExpandedDisplayName = value;
      }
    }

    public ChromeDataWrapper(ChromeData p_ChromeData)
    {
      // Checked once here, so the forwarding members need no null checks of their own.
      Precondition.NotNull(p_ChromeData, () => p_ChromeData);

      m_ChromeData = p_ChromeData;
    }
  }
}
