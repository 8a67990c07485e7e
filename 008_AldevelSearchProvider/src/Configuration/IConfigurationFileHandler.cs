namespace Aldevel.SearchProvider.Configuration
{
    /// <summary>
    /// Reads and updates the values held by one configuration file.
    /// </summary>
    public interface IConfigurationFileHandler<T> where T : class
    {
        T ReadConfigurationFile();

        void UpdateConfigurationFile(T p_Values);
    }
}
