/*
 * Exposes Sitecore's content profile key data through IContentProfileKey, giving the ID as text
 * and adding a derived percentage.
 */
using Aldevel.Framework.CNL;
using Sitecore.Analytics.Data;

namespace Aldevel.Framework.Fields.Analytics
{
  public class ContentProfileKeyWrapper : IContentProfileKey
  {
    private readonly ContentProfileKeyData m_Key;

    #region IContentProfileKey Members

    public string ID
    {
      get
      {
        return m_Key.ProfileKeyDefinitionId.ToString();
      }
    }

    public double MinimumValue
    {
      get
      {
        return m_Key.MinValue;
      }
    }

    public double MaximumValue
    {
      get
      {
        return m_Key.MaxValue;
      }
    }

    public string Name
    {
      get
      {
        return m_Key.Name;
      }
    }

    public double PercentValue
    {
      get
      {
        // Divides Value by the width of the range and returns 0 when the range is zero or
        // inverted. With min 0, max 10 and value 5 it gives 0.5; with min 2, max 10 and value 6 it
        // gives 6 / 8 = 0.75.
        double minMaxDifference = MaximumValue - MinimumValue;

        if (minMaxDifference <= 0)
        {
          return 0;
        }

        return Value / minMaxDifference;
      }
    }

    public double Value
    {
      get
      {
        return m_Key.Value;
      }
    }

    #endregion

    public ContentProfileKeyWrapper(ContentProfileKeyData p_Key)
    {
      Precondition.NotNull(p_Key, () => p_Key);

      m_Key = p_Key;
    }
  }
}
