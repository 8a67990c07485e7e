/*
 * Argument object for the field converter pipeline. It carries one field name and value, plus the
 * index configuration's field map, a storage value formatter and a field name translator, so
 * processors can convert the value. The constructor fixes the pipeline name, starts the args as
 * valid, and copies the map and formatter out of the configuration. Name, value, translator and
 * validity stay settable, so processors can change them.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Sitecore.ContentSearch;
using Sitecore.Pipelines;

namespace Aldevel.Framework.Pipelines
{
  public class AldevelFieldConverterPipelineArgs : AbstractAldevelPipelineArgs
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    private const string PIPELINE_NAME = "aldevelFieldConverterPipeline";

    public IFieldMap FieldMap
    {
      get;
      private set;
    }

    public IAldevelIndexFieldStorageValueFormatter IndexFieldStorageValueFormatter
    {
      get;
      private set;
    }

    public string FieldName
    {
      get;
      set;
    }

    public object FieldValue
    {
      get;
      set;
    }

    public IFieldNameTranslator FieldNameTranslator
    {
      get;
      set;
    }

    /// <summary>
    /// Sealed auto-property overrides give the abstract base members their storage, and subclasses
    /// cannot redefine them.
    /// </summary>
    public sealed override bool IsValid
    {
      get;
      set;
    }

    public sealed override string PipelineName
    {
      get;
      protected set;
    }

    public AldevelFieldConverterPipelineArgs(AldevelIndexConfiguration p_Configuration, IFieldNameTranslator p_FieldNameTranslator, string p_FieldName, object p_FieldValue)
    {
      s_Logger.TraceEntering("AldevelFieldConverterPipelineArgs");

      Precondition.NotNull(p_Configuration, () => p_Configuration);
      Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);

      PipelineName = PIPELINE_NAME;
      IsValid = true;
      FieldNameTranslator = p_FieldNameTranslator;

      // Name and value are not checked here. PipelineArgsFactory checks that the name is
      // non-empty, but a null value passes through.
      FieldName = p_FieldName;
      FieldValue = p_FieldValue;

      FieldMap = p_Configuration.FieldMap;
      // The as cast leaves IndexFieldStorageValueFormatter null when the configured formatter does
      // not implement IAldevelIndexFieldStorageValueFormatter, so consumers must allow for null.
      IndexFieldStorageValueFormatter = p_Configuration.IndexFieldStorageValueFormatter as IAldevelIndexFieldStorageValueFormatter;

      s_Logger.TraceExiting("AldevelFieldConverterPipelineArgs");
    }
  }
}
