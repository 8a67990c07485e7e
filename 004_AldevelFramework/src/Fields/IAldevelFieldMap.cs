/*
 * Registry of Aldevel field configurations, filled from XmlNode config entries and queried by
 * field name, indexable field, .NET type or field type name. Entries fall into three groups (by
 * field name, by field type name, and external), and each group has Add, Remove and Replace
 * methods taking a config node. Further getters return all configurations, external ones,
 * non-translated external ones and source-specific ones.
 */
using System.Collections.Generic;
using System.Xml;
using Aldevel.Framework.Configuration;
using Sitecore.ContentSearch;

namespace Aldevel.Framework.Fields
{
    public interface IAldevelFieldMap
    {
        #region Properties

        IEnumerable<string> RankingIgnoredFields { get; }
        
        #endregion

        #region Methods

        void AddFieldByFieldName(XmlNode p_ConfigNode);
        /// <summary>
        /// Besides the config node, this overload takes the field name, its .NET type and an
        /// attribute dictionary directly.
        /// </summary>
        void AddFieldByFieldName(string p_FieldName, System.Type p_FieldType, IDictionary<string, string> p_Attributes, XmlNode p_ConfigNode);
        void RemoveFieldByFieldName(XmlNode p_ConfigNode);
        void ReplaceFieldByFieldName(XmlNode p_ConfigNode);

        void AddFieldByFieldTypeName(XmlNode p_ConfigNode);
        void AddFieldByFieldTypeName(string p_TypeName, XmlNode p_ConfigNode);
        void RemoveFieldByFieldTypeName(XmlNode p_ConfigNode);
        void ReplaceFieldByFieldTypeName(XmlNode p_ConfigNode);

        void AddExternalField(XmlNode p_ConfigNode);
        void RemoveExternalField(XmlNode p_ConfigNode);
        void ReplaceExternalField(XmlNode p_ConfigNode);

        IEnumerable<FieldConfiguration> GetAllFieldsConfiguration();

        IEnumerable<ExternalFieldConfiguration> GetExternalFieldConfigurations();
        IEnumerable<ExternalFieldConfiguration> GetNonTranslatedExternalFieldConfigurations();

        IEnumerable<SourceSpecificFieldConfiguration> GetSourceSpecificFieldConfigurations();

        /// <summary>
        /// Three overloads look a configuration up by name string, by Sitecore IIndexableDataField
        /// or by System.Type.
        /// </summary>
        FieldConfiguration GetAldevelFieldConfiguration(string p_FieldName);
        FieldConfiguration GetAldevelFieldConfiguration(IIndexableDataField p_Field);
        FieldConfiguration GetAldevelFieldConfiguration(System.Type p_Type);

        FieldConfiguration GetAldevelFieldConfigurationByFieldTypeName(string p_FieldTypeName);
        string GetExternalFieldTypeName(string p_ExternalFieldName);

        bool IsSourceSpecificField(string p_FieldName);
        bool IsExternalAldevelSpecificField(string p_FieldName);

        #endregion
    }
}
