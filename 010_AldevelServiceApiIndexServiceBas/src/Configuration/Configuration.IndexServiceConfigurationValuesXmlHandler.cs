/*
 * Reads and writes the two summary cache expirations of IndexServiceConfigurationValues in a
 * configuration XmlDocument. The constructor builds one base path,
 * configuration/sitecore/aldevel/api/cache/expirations, and extends it with one child element per
 * value. Read parses the text of each element as a TimeSpan. Update writes each value back with
 * TimeSpan.ToString and creates nodes as needed. Read and Update use the same two paths, so values
 * written by Update are what Read later finds.
 */
using System;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;

namespace Aldevel.Service.Api.IndexServiceBase.Configuration
{
  internal class IndexServiceConfigurationValuesXmlHandler : IConfigurationValuesXmlHandler<IndexServiceConfigurationValues>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly XmlElementPath m_FieldsLimitSummaryCacheExpirationElementPath;
    private readonly XmlElementPath m_DocumentsLimitSummaryCacheExpirationElementPath;

    public IndexServiceConfigurationValuesXmlHandler()
    {
      XmlElementPath cacheElementPath = new XmlElementPath
      {
        "configuration",
        "sitecore",
        "aldevel",
        "api",
        "cache",
        "expirations"
      };

      // The resulting path ends in expirations/fieldsLimitSummary; the next one ends in
      // expirations/documentsLimitSummary.
      m_FieldsLimitSummaryCacheExpirationElementPath = new XmlElementPath(cacheElementPath)
      {
        "fieldsLimitSummary"
      };

      m_DocumentsLimitSummaryCacheExpirationElementPath = new XmlElementPath(cacheElementPath)
      {
        "documentsLimitSummary"
      };
    }

    public IndexServiceConfigurationValues Read(XmlDocument p_Content)
    {
      s_Logger.TraceEntering("Read");

      var indexServiceConfigurationValues = new IndexServiceConfigurationValues();

      // For a null document, both expirations keep their default value of TimeSpan.Zero.
      if (p_Content != null)
      {
        indexServiceConfigurationValues.FieldsLimitSummaryCacheExpiration = GetCacheExpirationTimeSpan(p_Content, m_FieldsLimitSummaryCacheExpirationElementPath);
        indexServiceConfigurationValues.DocumentsLimitSummaryCacheExpiration = GetCacheExpirationTimeSpan(p_Content, m_DocumentsLimitSummaryCacheExpirationElementPath);
      }

      s_Logger.TraceExiting("Read");
      return indexServiceConfigurationValues;
    }

    public void Update(XmlDocument p_Content, IndexServiceConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("Update");
      Precondition.NotNull(p_Content, () => p_Content);
      Precondition.NotNull(p_Values, () => p_Values);

      // TimeSpan.ToString writes the constant format, for example 00:05:00 for five minutes, which
      // TimeSpan.TryParse in GetCacheExpirationTimeSpan accepts on the next Read.
      p_Content.UpdateOrCreateNode(m_FieldsLimitSummaryCacheExpirationElementPath, p_Values.FieldsLimitSummaryCacheExpiration.ToString());
      p_Content.UpdateOrCreateNode(m_DocumentsLimitSummaryCacheExpirationElementPath, p_Values.DocumentsLimitSummaryCacheExpiration.ToString());

      s_Logger.TraceExiting("Update");
    }

    private TimeSpan GetCacheExpirationTimeSpan(XmlDocument p_Content, XmlElementPath p_ElementPath)
    {
      TimeSpan timeSpanValue;

      // The text is trimmed before parsing, so " 01:30:00 " becomes ninety minutes. Text that
      // TryParse rejects gives TimeSpan.Zero instead of an exception.
      if (!TimeSpan.TryParse(p_Content.GetNodeInnerText(p_ElementPath).TrimValue(), out timeSpanValue))
      {
        timeSpanValue = TimeSpan.Zero;
      }

      return timeSpanValue;
    } 
  }
}
