/*
 * Creates field converter pipeline arguments from a field name and value.
 */
namespace Aldevel.Framework.Pipelines
{
  public interface IPipelineArgsFactory
  {
    AldevelFieldConverterPipelineArgs CreateFieldConverterArgs(string p_FieldName, object p_FieldValue);
  }
}
