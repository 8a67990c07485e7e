using Aldevel.Framework;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.SearchService;
using CNL = Aldevel.Framework.CNL;
using Sitecore.ContentSearch;
using System;

namespace Aldevel.SearchProvider.Pipelines
{
  /// <summary>
  /// Class hijacking the linq query result mapping process.
  /// </summary>
  public class AldevelMapLinqQueryResultArgs : AbstractAldevelPipelineArgs
  {
    #region Constructors

    /// <summary>
    /// Basic constructor of the linq query result pipeline arguments.
    /// </summary>
    /// <param name="p_AldevelResult">The result of the Aldevel query.</param>
    /// <param name="p_DocumentTypeMapInfo">The document type map info.</param>
    /// <param name="p_ExpectedLinqType">The expected linq type.</param>
    /// <param name="p_FieldNameTranslator">The field name translatoer.</param>
    /// <param name="p_LinqResult">The resulting linq result.</param>
    public AldevelMapLinqQueryResultArgs(
      QueryResult p_AldevelResult,
      DocumentTypeMapInfo p_DocumentTypeMapInfo,
      Type p_ExpectedLinqType,
      IFieldNameTranslator p_FieldNameTranslator,
      object p_LinqResult)
    {
      // Every argument is mandatory, so processors can read any property without a null check.
      CNL.Precondition.NotNull(p_AldevelResult, () => p_AldevelResult);
      CNL.Precondition.NotNull(p_DocumentTypeMapInfo, () => p_DocumentTypeMapInfo);
      CNL.Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
      CNL.Precondition.NotNull(p_ExpectedLinqType, () => p_ExpectedLinqType);
      // A null result is rejected here, so the typed check in result processors only filters on
      // type, never on null.
      CNL.Precondition.NotNull(p_LinqResult, () => p_LinqResult);
      AldevelResult = p_AldevelResult;
      DocumentTypeMapInfo = p_DocumentTypeMapInfo;
      ExpectedResultType = p_ExpectedLinqType;
      FieldNameTranslator = p_FieldNameTranslator;
      // The setter is private, so processors can change the result object's contents but cannot
      // replace it.
      Result = p_LinqResult;
      PipelineName = PIPELINE_NAME;
      // The args start valid; a processor must set IsValid to false to stop later processing.
      IsValid = true;
    }

    #endregion

    #region Attributes

    private const string PIPELINE_NAME = "aldevelMapLinqQueryResult";

    #endregion

    #region Properties

    /// <summary>
    /// Gets the result of the Aldevel query.
    /// </summary>
    public QueryResult AldevelResult { get; private set; }

    /// <summary>
    /// Gets the document type map info.
    /// </summary>
    public DocumentTypeMapInfo DocumentTypeMapInfo { get; private set; }

    /// <summary>
    /// Gets the expected linq type.
    /// </summary>
    public Type ExpectedResultType { get; private set; }

    /// <summary>
    /// Gets the field name translator.
    /// </summary>
    public IFieldNameTranslator FieldNameTranslator { get; private set; }
    
    /// <summary>
    /// The pipeline validity.
    /// </summary>
    /// <remarks>
    /// This is used to determine whether we want to proceed
    /// with the pipeline and situations where certain processors
    /// may want to abort pipeline processing.
    /// </remarks>
    public sealed override bool IsValid { get; set; }

    /// <summary>
    /// The linq query result.
    /// </summary>
    /// <remarks>
    /// Processors can read and modify this property.  Therefore,
    /// consider what subsequent processors might expect before
    /// modifying this value.
    /// </remarks>
    public object Result { get; private set; }

    /// <summary>
    /// Gets the pipeline name.
    /// </summary>
    public override string PipelineName { get; protected set; }

    #endregion
  }
}
