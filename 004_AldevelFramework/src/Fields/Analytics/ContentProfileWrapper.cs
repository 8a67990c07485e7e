/*
 * Wraps a Sitecore ContentProfile as IContentProfile, turning its keys into wrapped key objects
 * and its presets into profile card items, names and GUIDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Sitecore.Analytics.Data;

namespace Aldevel.Framework.Fields.Analytics
{
  public class ContentProfileWrapper : IContentProfile
  {
    private readonly ContentProfile m_ContentProfile;

    #region IContentProfile Members

    public bool HasProfileCard
    {
      get
      {
        return (m_ContentProfile.Presets != null && m_ContentProfile.Presets.Any());
      }
    }

    public IEnumerable<IContentProfileKey> Keys
    {
      get
      {
        // Select is deferred, so keys are mapped through ContentProfileKeyProvider.GetInstance
        // again each time the result is enumerated.
        return m_ContentProfile.Keys.Select(ContentProfileKeyProvider.GetInstance);
      }
    }

    public string Name
    {
      get
      {
        return m_ContentProfile.Name;
      }
    }

    public IItem GetProfileCard()
    {
      // First throws InvalidOperationException when there are no presets; HasProfileCard reports
      // whether any exist.
      return GetAllProfileCards().First();
    }

    public Guid GetProfileCardId()
    {
      return GetAllProfileCardIds().First();
    }

    public IEnumerable<IItem> GetAllProfileCards()
    {
      // Each preset key is resolved to an item through GetPresetItem and wrapped in ItemWrapper,
      // again on every enumeration. A null Presets makes Select throw ArgumentNullException.
      return m_ContentProfile.Presets.Select(preset => GetPresetItemForKey(preset.Key));
    }

    public IEnumerable<string> GetAllProfileCardNames()
    {
      return m_ContentProfile.Presets.Select(preset => GetPresetItemForKey(preset.Key).Name);
    }

    public IEnumerable<Guid> GetAllProfileCardIds()
    {
      return m_ContentProfile.Presets.Select(preset => GetPresetItemForKey(preset.Key).ID.Guid);
    }

    #endregion

    private IItem GetPresetItemForKey(string p_Key)
    {
      return new ItemWrapper(m_ContentProfile.GetPresetItem(p_Key));
    }

    public ContentProfileWrapper(ContentProfile p_ContentProfile)
    {
      Precondition.NotNull(p_ContentProfile, () => p_ContentProfile);

      m_ContentProfile = p_ContentProfile;
    }
  }
}
