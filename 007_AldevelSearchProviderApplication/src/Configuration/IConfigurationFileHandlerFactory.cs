/*
 * Creates file handlers, with a flag for updating the example file.
 */
namespace Aldevel.SearchProvider.Applications.Configuration
{
    public interface IConfigurationFileHandlerFactory<T> where T : class
    {
        IConfigurationFileHandler<T> CreateFileHandler(bool p_IsUpdatingExampleFile);
    }
}
