// Stand-in for the host's Sitecore.ContentSearch.DocumentBuilderOptions: what an index configuration puts into documents, filled from config nodes (computed fields, included and excluded templates and fields).
using System;
using System.Collections.Generic;
using System.Xml;
using Sitecore.ContentSearch.ComputedFields;

namespace Sitecore.ContentSearch
{
    public class DocumentBuilderOptions : IDocumentBuilderOptions
    {
        private readonly List<string> m_IncludedFields = new List<string>();
        private readonly List<string> m_ExcludedFields = new List<string>();
        private readonly List<string> m_IncludedTemplates = new List<string>();
        private readonly List<string> m_ExcludedTemplates = new List<string>();

        public HashSet<IComputedIndexField> ComputedIndexFields { get; } = new HashSet<IComputedIndexField>();

        public bool IndexAllFields { get; set; } = true;

        public IEnumerable<string> IncludedFields => m_IncludedFields;

        public IEnumerable<string> ExcludedFields => m_ExcludedFields;

        public bool HasIncludedFields => m_IncludedFields.Count > 0;

        public bool HasExcludedFields => m_ExcludedFields.Count > 0;

        public IEnumerable<string> IncludedTemplates => m_IncludedTemplates;

        public IEnumerable<string> ExcludedTemplates => m_ExcludedTemplates;

        public bool HasIncludedTemplates => m_IncludedTemplates.Count > 0;

        public bool HasExcludedTemplates => m_ExcludedTemplates.Count > 0;

        // The config's list hints (list:AddIncludedField, ...) hand each entry's value to these.
        public void AddIncludedField(string fieldId) => m_IncludedFields.Add(fieldId);

        public void AddExcludedField(string fieldId) => m_ExcludedFields.Add(fieldId);

        public void AddIncludedTemplate(string templateId) => m_IncludedTemplates.Add(templateId);

        public void AddExcludedTemplate(string templateId) => m_ExcludedTemplates.Add(templateId);

        private readonly List<string> m_ExcludedTemplateFields = new List<string>();
        private readonly List<string> m_ExcludedMediaFields = new List<string>();

        public bool ExcludeAllSpecialFields { get; set; }

        // Fields left out of template items and of media items (list:AddExcludedTemplateField, list:AddExcludedMediaField).
        public IEnumerable<string> ExcludedTemplateFields => m_ExcludedTemplateFields;
        public IEnumerable<string> ExcludedMediaFields => m_ExcludedMediaFields;
        public bool HasExcludedTemplateFields => m_ExcludedTemplateFields.Count > 0;
        public bool HasExcludedMediaFields => m_ExcludedMediaFields.Count > 0;
        public void AddExcludedTemplateField(string fieldName) => m_ExcludedTemplateFields.Add(fieldName);
        public void AddExcludedMediaField(string fieldName) => m_ExcludedMediaFields.Add(fieldName);

        public string Tags { get; set; }

        // A config node names the field's type in its "type" attribute or its text; fieldName and returnType are attributes.
        // A field type taking the config node (the plug-in's configurable computed fields) gets it.
        public virtual void AddComputedIndexField(XmlNode configNode)
        {
            var typeName = configNode.Attributes?["type"]?.Value ?? configNode.InnerText.Trim();
            var type = Type.GetType(typeName, true);
            var field = (IComputedIndexField)(type.GetConstructor(new[] { typeof(XmlNode) }) != null ? Activator.CreateInstance(type, configNode) : Activator.CreateInstance(type));
            field.FieldName = configNode.Attributes?["fieldName"]?.Value ?? field.FieldName;
            field.ReturnType = configNode.Attributes?["returnType"]?.Value ?? field.ReturnType;
            ComputedIndexFields.Add(field);
        }
    }
}
