/*
 * Holds one item field's identifiers and metadata as strings, with its value as a ContentField
 * subclass such as ContentIgnoredField for a field left out of indexing.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    /// <summary>
    /// One field of an item: its names, type and section, with its value converted by type.
    /// </summary>
    [Serializable]
    public class ContentItemField
    {
        public string ID { get; set; }
        public string DisplayName { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public ContentField Value { get; set; }
        public string Type { get; set; }
        public string Section { get; set; }

        /// <summary>
        /// Lets a serializer or an object initializer create the field and set its properties
        /// afterwards.
        /// </summary>
        public ContentItemField()
        {
        }

        public ContentItemField(string p_ID, string p_DisplayName, string p_Key, string p_Name, string p_Title, ContentField p_Value, string p_Type, string p_Section)
        {
            ID = p_ID;
            DisplayName = p_DisplayName;
            Key = p_Key;
            Name = p_Name;
            Title = p_Title;
            Value = p_Value;
            Type = p_Type;
            Section = p_Section;
        }
    }
}
