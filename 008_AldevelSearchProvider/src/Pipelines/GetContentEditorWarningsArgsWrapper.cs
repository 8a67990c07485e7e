/*
 * Adapts Sitecore's GetContentEditorWarningsArgs to IGetContentEditorWarningsArgs: warnings pass
 * straight through to the wrapped args, and the item is wrapped in an ItemWrapper only when it is
 * first read.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.Pipelines.GetContentEditorWarnings;

namespace Aldevel.SearchProvider.Pipelines
{
  public class GetContentEditorWarningsArgsWrapper : IGetContentEditorWarningsArgs
  {
    /// <summary>
    /// Lazy, so the ItemWrapper is built on the first access to Item and then reused.
    /// </summary>
    private readonly Lazy<IItem> m_Item;
    private readonly GetContentEditorWarningsArgs m_GetContentEditorWarningsArgs;

    public IItem Item => this.m_Item.Value;

    public GetContentEditorWarningsArgsWrapper(GetContentEditorWarningsArgs p_GetContentEditorWarningsArgs)
    {
      Precondition.NotNull(p_GetContentEditorWarningsArgs, () => p_GetContentEditorWarningsArgs);
      this.m_GetContentEditorWarningsArgs = p_GetContentEditorWarningsArgs;
      this.m_Item = new Lazy<IItem>(this.GetItem);
    }

    public void Add(string p_Title, string p_Text)
    {
      this.m_GetContentEditorWarningsArgs.Add(p_Title, p_Text);
    }

    private IItem GetItem()
    {
      // When the wrapped args have no item, Item is null instead of a wrapper around null.
      if (this.m_GetContentEditorWarningsArgs.Item == null)
      {
        return null;
      }

      return new ItemWrapper(this.m_GetContentEditorWarningsArgs.Item);
    }
  }
}
