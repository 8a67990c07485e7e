// Stand-in for the host's Sitecore.Analytics.Data.ContentProfile: one profile of a tracking field, its key values and the profile cards (presets) applied.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.Analytics.Data
{
    public class ContentProfile
    {
        private readonly Database m_Database;

        public ContentProfile(XElement profile, Database database)
        {
            m_Database = database;
            ProfileID = ID.TryParse((string)profile.Attribute("id"), out var id) ? id : ID.Null;
            Name = (string)profile.Attribute("name") ?? "";
            Keys = profile.Elements("key").Select(key => new ContentProfileKeyData(key)).ToArray();
            Presets = profile.Elements("preset").ToDictionary(preset => (string)preset.Attribute("key") ?? "", preset => (float?)preset.Attribute("value") ?? 0f);
        }

        public ID ProfileID { get; }

        public string Name { get; }

        public ContentProfileKeyData[] Keys { get; }

        public Dictionary<string, float> Presets { get; }

        /// <summary>The profile card of that name below the profile's definition item; null when there is none.</summary>
        public Item GetPresetItem(string presetKey)
        {
            var profile = m_Database?.GetItem(ProfileID);
            return profile?.Axes.GetDescendants().FirstOrDefault(item => item.Name.Equals(presetKey, StringComparison.OrdinalIgnoreCase));
        }
    }
}
