/*
 * Pipeline arguments exposing the current item and collecting warnings, each with a title and
 * text.
 */
using Aldevel.Framework.Items;

namespace Aldevel.SearchProvider.Pipelines
{
  public interface IGetContentEditorWarningsArgs
  {
    IItem Item { get; }

    void Add(string p_Title, string p_Text);
  }
}
