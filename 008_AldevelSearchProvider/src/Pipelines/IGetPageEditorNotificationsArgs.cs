/*
 * Pipeline arguments exposing the item and collecting warning and error notification texts.
 */
using Aldevel.Framework.Items;

namespace Aldevel.SearchProvider.Pipelines
{
  public interface IGetPageEditorNotificationsArgs
  {
    IItem Item { get; }

    void AddWarning(string p_Text);

    void AddError(string p_Text);
  }
}
