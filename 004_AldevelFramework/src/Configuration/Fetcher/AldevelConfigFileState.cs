/*
 * Describes one example config file and its enabled counterpart, each by name and full path, and
 * whether the enabled file exists.
 */
namespace Aldevel.Framework.Configuration.Fetcher
{
  public class AldevelConfigFileState
  {
    public bool IsEnabled { get; set; }
    public string ExampleConfigFileName { get; set; }
    public string ExampleConfigFilePath { get; set; }
    public string EnabledConfigFileName { get; set; }
    public string EnabledConfigFilePath { get; set; }
  }
}
