/*
 * Holds the folder path moved between the handler and the file.
 */
namespace Aldevel.SearchProvider.Applications.Configuration
{
  public class TopResultRepositoryItemConfigurationValues
  {
    public string Path { get; set; }
  }
}
