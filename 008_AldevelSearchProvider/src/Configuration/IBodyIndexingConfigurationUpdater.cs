
/*
 * Declares a bool check plus remove and add operations for rich body indexing.
 */
namespace Aldevel.SearchProvider.Configuration
{
  public interface IBodyIndexingConfigurationUpdater
  {
    bool IsRichBodyIndexingEnabled();
    void RemoveRichBodyIndexing();
    void AddRichBodyIndexing();
  }
}
