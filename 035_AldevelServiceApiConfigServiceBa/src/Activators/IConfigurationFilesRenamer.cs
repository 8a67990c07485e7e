/*
 * Declares an activation query and two file-renaming operations, each returning an
 * ActivatedInstanceState.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    public interface IConfigurationFilesRenamer
    {
        bool IsActivated();
        ActivatedInstanceState RenameAllConfigurationFiles();
        ActivatedInstanceState RenameDisabledConfigurationFiles();
    }
}
