/*
 * Exposes Sitecore page editor notification args through IGetPageEditorNotificationsArgs. Warnings
 * and errors are appended to the wrapped args' Notifications collection. The context item is
 * wrapped as an IItem only when Item is first read.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.Pipelines.GetPageEditorNotifications;

namespace Aldevel.SearchProvider.Pipelines
{
  public class GetPageEditorNotificationsArgsWrapper : IGetPageEditorNotificationsArgs
  {
    #region Attributes

    private readonly GetPageEditorNotificationsArgs m_GetPageEditorNotificationsArgs;
    private readonly Lazy<IItem> m_Item;

    #endregion

    #region Properties

    public IItem Item
    {
      get { return m_Item.Value; }
    }

    #endregion

    #region Constructor

    public GetPageEditorNotificationsArgsWrapper(GetPageEditorNotificationsArgs p_GetPageEditorNotificationsArgs)
    {
      Precondition.NotNull(p_GetPageEditorNotificationsArgs, ()=>p_GetPageEditorNotificationsArgs);
      
      m_GetPageEditorNotificationsArgs = p_GetPageEditorNotificationsArgs;
      // Lazy defers building the ItemWrapper until Item is first read, and then reuses the same
      // result on later reads, including a null result.
      m_Item = new Lazy<IItem>(GetItem);
  }

    #endregion

    #region IGetPageEditorNotificationsArgs members

    public void AddWarning(string p_Text)
    {
      // Each call appends one more notification. Repeated texts are added again, not merged.
      m_GetPageEditorNotificationsArgs.Notifications.Add(new PageEditorNotification(p_Text,
        PageEditorNotificationType.Warning));
    }

    public void AddError(string p_Text)
    {
      m_GetPageEditorNotificationsArgs.Notifications.Add(new PageEditorNotification(p_Text,
        PageEditorNotificationType.Error));
    }

    #endregion

    #region Private member methods

    private IItem GetItem()
    {
      // With no context item, Item yields null instead of a wrapper around null.
      if (m_GetPageEditorNotificationsArgs.ContextItem == null)
      {
        return null;
      }

      return new ItemWrapper(m_GetPageEditorNotificationsArgs.ContextItem);
    }

    #endregion
  }
}
