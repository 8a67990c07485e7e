using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.FieldConfiguration
{
  /// <summary>
  /// Represents a factory for creating field configuration wrappers.
  /// </summary>
  public class FieldConfigurationFactory : IFieldConfigurationFactory
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly ProviderIndexConfiguration m_Configuration;

    /// <summary>
    /// Initializes a new instance of the <see cref="FieldConfigurationFactory"/> class.
    /// </summary>
    /// <param name="p_Configuration">The provider index configuration.</param>
    public FieldConfigurationFactory(ProviderIndexConfiguration p_Configuration)
    {
      s_Logger.TraceEntering("FieldConfigurationFactory");
      m_Configuration = p_Configuration;
      s_Logger.TraceExiting("FieldConfigurationFactory");
    }

    /// <summary>
    /// Gets the field configuration.
    /// </summary>
    /// <param name="p_IndexableDataField">The indexable data field.</param>
    /// <returns>The field configuration for the indexable data field.</returns>
    public IFieldConfiguration GetFieldConfiguration(IIndexableDataField p_IndexableDataField)
    {
      s_Logger.TraceEntering("GetFieldConfiguration");
      Precondition.NotNull(p_IndexableDataField, () => p_IndexableDataField);
      IFieldConfiguration fieldConfiguration = null;
      // Returns null when there is no configuration or the field map is not an IAldevelFieldMap,
      // so callers must check for null.
      if (m_Configuration != null && m_Configuration.FieldMap is IAldevelFieldMap)
      {
        var configuration = ((IAldevelFieldMap)m_Configuration.FieldMap).GetAldevelFieldConfiguration(p_IndexableDataField);
        if (configuration != null)
        {
          fieldConfiguration = new FieldConfigurationWrapper(configuration, m_Configuration.DocumentOptions.IndexAllFields);
        }
        else
        {
          // A field with no explicit configuration still gets a wrapper, with null name and type,
          // so only the index-all-fields flag applies.
          fieldConfiguration = new FieldConfigurationWrapper(m_Configuration.DocumentOptions.IndexAllFields);
        }
      }
      s_Logger.TraceExiting("GetFieldConfiguration");
      return fieldConfiguration;
    }
  }
}
