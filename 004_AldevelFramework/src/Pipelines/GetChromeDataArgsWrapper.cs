/*
 * Adapts GetChromeDataArgs to IGetChromeDataArgs, building a fresh framework wrapper around chrome
 * data, custom data and item on every property read.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using GetChromeDataArgs = Sitecore.Pipelines.GetChromeData.GetChromeDataArgs;

namespace Aldevel.Framework.Pipelines
{
  public class GetChromeDataArgsWrapper : IGetChromeDataArgs
  {
    private readonly GetChromeDataArgs m_Args;

    public IChromeData ChromeData
    {
      get
      {
        // Each read makes a new ChromeDataWrapper around the same ChromeData, so edits through any
        // of them land on the args. A null ChromeData fails that wrapper's precondition.
        return new ChromeDataWrapper(m_Args.ChromeData);
      }
    }

    public IDictionary<string, object> CustomData 
    {
      get
      {
        return new SafeDictionaryWrapper<string, object>(m_Args.CustomData);
      }
    }

    public IItem Item 
    {
      get
      {
        // A missing item is passed through as null rather than wrapped.
        if (m_Args.Item == null)
        {
          return null;
        }

        return new ItemWrapper(m_Args.Item);
      }
    }

    public string ChromeType 
    {
      get
      {
        return m_Args.ChromeType;
      }
    }

    public GetChromeDataArgsWrapper(GetChromeDataArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      m_Args = p_Args;
    }
  }
}
