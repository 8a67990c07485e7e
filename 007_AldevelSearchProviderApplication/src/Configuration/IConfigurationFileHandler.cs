/*
 * Reads a configuration file into a T and writes T values back.
 */
namespace Aldevel.SearchProvider.Applications.Configuration
{
    public interface IConfigurationFileHandler<T> where T : class
    {
        T ReadConfigurationFile();

        void UpdateConfigurationFile(T p_Values);
    }
}
