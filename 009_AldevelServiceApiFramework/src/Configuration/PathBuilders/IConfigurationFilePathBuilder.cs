namespace Aldevel.SearchProvider.Configuration.PathBuilders
{
  /// <summary>
  /// Full paths of the configuration files the service APIs read and write.
  /// </summary>
  public interface IConfigurationFilePathBuilder
  {
    string BuildSearchProviderPath();
    string BuildRestPath();
    string BuildCloudPlatformPath();
    string BuildConfigServicePath();
    string BuildIndexServicePath();
    string BuildIncludeFieldsPath();
  }
}
