/*
 * Reads and writes the list of included fields under the default index configuration in a
 * configuration XmlDocument. Each field is stored as a child element: its name is the XML-encoded
 * field name plus a dash and a counter, and its text is the field Guid. Read removes the part
 * after the last dash to get the name back. The include path depends on whether the features
 * resolver supports document options. It is built lazily on first use, so the resolver is asked
 * once per handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Log;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.Service.Api.IndexServiceBase.Configuration
{
  internal class IncludeFieldsConfigurationValuesXmlHandler : IConfigurationValuesXmlHandler<IncludeFieldsConfigurationValues>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Separates a field name from its counter in element names, for example title-0 and title-1.
    /// </summary>
    private static readonly string s_SeparatorCharacter = "-";

    private readonly Lazy<XmlElementPath> m_IncludeFieldsElementPath;

    public IncludeFieldsConfigurationValuesXmlHandler(): this(new SitecoreFeaturesResolver()) { }

    internal IncludeFieldsConfigurationValuesXmlHandler(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
    {
      Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);

      var fieldsLimitSummaryConfigurationElementPath = new XmlElementPath
      {
        "configuration",
        "sitecore",
        "aldevel",
        "defaultIndexConfiguration"
      };

      // With document options support the path ends in
      // defaultIndexConfiguration/documentOptions/include; otherwise it ends in
      // defaultIndexConfiguration/include.
      m_IncludeFieldsElementPath = new Lazy<XmlElementPath>(() =>
      {
        if (p_SitecoreFeaturesResolver.SupportFieldsInDocumentOptions())
        {
          return new XmlElementPath(fieldsLimitSummaryConfigurationElementPath)
          {
            "documentOptions",
            "include"
          };
        }

        return new XmlElementPath(fieldsLimitSummaryConfigurationElementPath)
        {
          "include"
        };
      });
    }

    public IncludeFieldsConfigurationValues Read(XmlDocument p_Content)
    {
      s_Logger.TraceEntering("Read");
      Precondition.NotNull(p_Content, () => p_Content);

      IncludeFieldsConfigurationValues includeFieldsConfigurationValues = new IncludeFieldsConfigurationValues();

      if (p_Content != null)
      {
        includeFieldsConfigurationValues.IncludedFields = GetIncludeFields(p_Content, m_IncludeFieldsElementPath.Value).ToList();
      }

      s_Logger.TraceExiting("Read");
      return includeFieldsConfigurationValues;
    }

    public void Update(XmlDocument p_Content, IncludeFieldsConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("Update");
      Precondition.NotNull(p_Content, () => p_Content);
      Precondition.NotNull(p_Values, () => p_Values);

      // Creates the include element up front, so it exists even when IncludedFields is empty.
      p_Content.FindOrCreateNode(m_IncludeFieldsElementPath.Value);

      // Fields are grouped by name and numbered from zero within each group. Two fields named
      // Title therefore become Title-0 and Title-1, and the second does not overwrite the first
      // element.
      p_Values.IncludedFields.GroupBy(field => field.Name, field => field).ForEach(group =>
      {
        int count = 0;

        group.ForEach(field =>
        {
          XmlElementPath path = new XmlElementPath(m_IncludeFieldsElementPath.Value)
          {
            String.Format("{0}{1}{2}", XmlConvert.EncodeName(field.Name), s_SeparatorCharacter, count++)
          };

          p_Content.UpdateOrCreateNode(path, field.Guid);
        });
      });

      s_Logger.TraceExiting("Update");
    }

    private IEnumerable<IncludeFieldConfigurationValue> GetIncludeFields(XmlDocument p_Content, XmlElementPath p_ElementPath)
    {
      XmlNode includeFieldsNode = p_Content.FindNode(p_ElementPath);

      if (includeFieldsNode != null)
      {
        foreach (XmlNode includeFieldNode in includeFieldsNode.ChildNodes)
        {
          yield return ParseIncludeFieldValueNode(includeFieldNode);
        }
      }
    }

    private IncludeFieldConfigurationValue ParseIncludeFieldValueNode(XmlNode p_Node)
    {
      // Splits at the last dash only, so my-field-0 gives the name my-field. A name with no dash
      // is kept whole.
      string decodedName = XmlConvert.DecodeName(p_Node.Name) ?? "";
      int separatorIndex = decodedName.LastIndexOf(s_SeparatorCharacter, StringComparison.OrdinalIgnoreCase);

      return new IncludeFieldConfigurationValue
      {
        Name = separatorIndex >= 0 ? decodedName.Substring(0, separatorIndex) : decodedName,
        Guid = p_Node.InnerText
      };
    }
  }
}
