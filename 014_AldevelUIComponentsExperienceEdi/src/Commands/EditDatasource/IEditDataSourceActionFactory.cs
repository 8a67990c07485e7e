/*
 * Internal contract for creating EditDataSourceAction instances, implemented by
 * EditDataSourceActionFactory.
 */
namespace Aldevel.UI.Components.ExperienceEditor.Commands.EditDatasource
{
    internal interface IEditDataSourceActionFactory
    {
        EditDataSourceAction Create();
    }
}
