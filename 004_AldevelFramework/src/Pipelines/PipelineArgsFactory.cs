/*
 * Builds field converter pipeline args. The index configuration and field name translator, given
 * once at construction, are bound to every args object it creates. Callers then supply only a
 * field name, which must be non-empty, and a value, which may be null.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;

namespace Aldevel.Framework.Pipelines
{
  public class PipelineArgsFactory : IPipelineArgsFactory
  {
    /// <summary>
    /// Shared by every args object created, so its field map and formatter are the same for all of
    /// them.
    /// </summary>
    private readonly AldevelIndexConfiguration m_Configuration;

    private readonly IFieldNameTranslator m_FieldNameTranslator;

    public PipelineArgsFactory(AldevelIndexConfiguration p_Configuration, IFieldNameTranslator p_FieldNameTranslator)
    {
      Precondition.NotNull(p_Configuration, () => p_Configuration);
      Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);

      m_Configuration = p_Configuration;
      m_FieldNameTranslator = p_FieldNameTranslator;
    }

    public AldevelFieldConverterPipelineArgs CreateFieldConverterArgs(string p_FieldName, object p_FieldValue)
    {
      Precondition.NotEmpty(p_FieldName, () => p_FieldName);

      return new AldevelFieldConverterPipelineArgs(m_Configuration, m_FieldNameTranslator, p_FieldName, p_FieldValue);
    }
  }
}
