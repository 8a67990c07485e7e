/*
 * Supplies the dialog URLs EditDataSourceAction shows: one for editing a datasource, and one for a
 * missing datasource.
 */
namespace Aldevel.UI.Components.ExperienceEditor.Commands.EditDatasource
{
    using Aldevel.Framework.Items;

    public interface IDialogUrlResolver
    {
        string GetEditDataSourceDialogUrl(IItem p_DataSource, string p_Title, string p_HandleName);
        string GetMissingDataSourceDialogUrl();
    }
}
