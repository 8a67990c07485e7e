/*
 * Contract mapping a layout id string to its current datasource id.
 */
namespace Aldevel.UI.Components.ExperienceEditor.Commands.EditDatasource
{
    public interface ICurrentDataSourceResolver
    {
        string GetCurrentDataSourceIdForLayoutId(string p_LayoutId);
    }
}
