/*
 * Adapts GetPlaceholderRenderingsArgs to IGetPlaceholderRenderingsArgs. Plain values such as
 * placeholder key, device id and layout definition pass straight through. Database, options and
 * renderings are wrapped on each read, and renderings are unwrapped on write. A null database or
 * null options is returned as null.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Sitecore.Collections;
using Sitecore.Data;
using GetPlaceholderRenderingsArgs = Sitecore.Pipelines.GetPlaceholderRenderings.GetPlaceholderRenderingsArgs;

namespace Aldevel.Framework.Pipelines
{
  public class GetPlaceholderRenderingsArgsWrapper : IGetPlaceholderRenderingsArgs
  {
    private readonly GetPlaceholderRenderingsArgs m_Args;

    public string PlaceholderKey
    {
      get
      {
        return m_Args.PlaceholderKey;
      }
    }

    public ID DeviceId 
    {
      get
      {
        return m_Args.DeviceId;
      }
    } 

    public IDatabaseWrapper ContentDatabase
    {
      get
      {
        if (m_Args.ContentDatabase == null)
        {
          return null;
        }

        return new DatabaseWrapper(m_Args.ContentDatabase);
      }
    }

    public IDictionary<string, object> CustomData
    {
      get
      {
        return new SafeDictionaryWrapper<string, object>(m_Args.CustomData);
      }
    }

    public string LayoutDefinition
    {
      get
      {
        return m_Args.LayoutDefinition;
      }
    }

    public bool HasPlaceholderSettings
    {
      get
      {
        return m_Args.HasPlaceholderSettings;
      }
      set
      {
        // Writes go straight to the args, so later processors in the Sitecore pipeline see the new
        // flag.
        m_Args.HasPlaceholderSettings = value;
      }
    }

    public IEnumerable<IItem> PlaceholderRenderings
    {
      get
      {
        if (m_Args.PlaceholderRenderings != null)
        {
          // Select is lazy: each enumeration creates new ItemWrapper instances from whatever list
          // the args hold at that moment.
          return m_Args.PlaceholderRenderings.Select(item => new ItemWrapper(item));
        }

        // A null list reads as empty, yet assigning null below stores null. A null write therefore
        // reads back as an empty sequence.
        return new List<IItem>();
      }
      set
      {
        // ToList copies the unwrapped Sitecore items at assignment time, so later changes to the
        // source sequence do not reach the args.
        m_Args.PlaceholderRenderings = value != null ? value.Select(item => item.SitecoreItem).ToList() : null;
      }
    }

    public ISelectRenderingOptions Options
    {
      get
      {
        if (m_Args.Options == null)
        {
          return null;
        }

        return new SelectRenderingOptionsWrapper(m_Args.Options);
      }
    }

    public GetPlaceholderRenderingsArgsWrapper(GetPlaceholderRenderingsArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      m_Args = p_Args;
    }
  }
}
