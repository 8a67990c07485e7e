using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.FieldConfiguration
{
  /// <summary>
  /// Represents a wrapper for an Aldevel FieldConfiguration object.
  /// </summary>
  public class FieldConfigurationWrapper : IFieldConfiguration
  {
    /// <summary>
    /// Gets the name of the field.
    /// </summary>
    public string FieldName { get; private set; }

    /// <summary>
    /// Gets the type of the field.
    /// </summary>
    public string FieldTypeName { get; private set; }

    /// <summary>
    /// Gets a value indicating whether [index all field].
    /// </summary>
    public bool IndexAllField { get; private set; }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Initializes a new instance of the <see cref="FieldConfigurationWrapper" /> class.
    /// </summary>
    /// <param name="p_IndexAllField">if set to <c>true</c> [index all field].</param>
    public FieldConfigurationWrapper(bool p_IndexAllField)
    {
      s_Logger.TraceEntering("FieldConfigurationWrapper");
      IndexAllField = p_IndexAllField;
      s_Logger.TraceExiting("FieldConfigurationWrapper");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FieldConfigurationWrapper" /> class.
    /// </summary>
    /// <param name="p_Configuration">The configuration.</param>
    /// <param name="p_IndexAllField">if set to <c>true</c> [index all field].</param>
    /// <exception cref="System.ArgumentNullException">Thrown p_Configuration is null</exception>
    public FieldConfigurationWrapper(Aldevel.Framework.Configuration.FieldConfiguration p_Configuration, bool p_IndexAllField)
    {
      s_Logger.TraceEntering(".ctor");
      Precondition.NotNull(p_Configuration, () => p_Configuration);
      FieldName = p_Configuration.FieldName;
      FieldTypeName = p_Configuration.FieldTypeName;
      IndexAllField = p_IndexAllField;
      s_Logger.TraceExiting(".ctor");
    }
  }
}
