/*
 * Extracts the value of a named state tag from a string of data.
 */
namespace Aldevel.SearchProvider.Processors
{
  public interface IStateValueExtractor
  {
    string ExtractStateValue(string p_Data, string p_StateTag);
  }
}
