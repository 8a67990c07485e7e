/*
 * Rewrites the layout XML of an item so that its renderings' datasources are resolved relative to
 * that item. The public method runs the same step on the shared layout field and then on the final
 * layout field. Each step reads the field, asks the replacer for new XML, and saves it only when
 * the result is non-empty and changed.
 */
using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Security;

namespace Aldevel.UI.Core.DataSources
{
  [Obsolete("Use \"Aldevel.Framework.UI.BranchRenderingsDatasourceResolver\" instead.")]
  public class BranchRenderingsDatasourceResolver : IBranchRenderingsDatasourceResolver
  {
    private readonly ILayoutDataSourcesReplacer m_LayoutDataSourcesReplacer;
    private readonly Aldevel.Framework.Fields.ILayoutField m_LayoutField;
    private readonly ISecurityDisablerFactory m_SecurityDisablerFactory;

    public BranchRenderingsDatasourceResolver(ILayoutDataSourcesReplacer p_LayoutDataSourcesReplacer, Aldevel.Framework.Fields.ILayoutField p_LayoutField, ISecurityDisablerFactory p_SecurityDisablerFactory)
    {
      // Null dependencies are rejected here, so later calls need no null checks.
      Precondition.NotNull(p_LayoutDataSourcesReplacer, () => p_LayoutDataSourcesReplacer);
      Precondition.NotNull(p_LayoutField, () => p_LayoutField);
      Precondition.NotNull(p_SecurityDisablerFactory, () => p_SecurityDisablerFactory);

      m_LayoutDataSourcesReplacer = p_LayoutDataSourcesReplacer;
      m_LayoutField = p_LayoutField;
      m_SecurityDisablerFactory = p_SecurityDisablerFactory;
    }

    public void ResolveAllBranchDatasourcePaths(IItem p_Item)
    {
      Precondition.NotNull(p_Item, () => p_Item);

      // A field the item lacks is skipped, so only the other field gets processed.
      TryReplaceDatasourcesForFieldInItem(p_Item, SitecoreFieldsConstants.LayoutField);
      TryReplaceDatasourcesForFieldInItem(p_Item, SitecoreFieldsConstants.FinalLayoutField);
    }

    private void TryReplaceDatasourcesForFieldInItem(IItem p_Item, Sitecore.Data.ID p_FieldId)
    {
      IItemField fieldLayout = p_Item.GetItemField(p_FieldId);
      if (fieldLayout != null)
      {
        string actualLayoutXml = m_LayoutField.GetFieldValue(fieldLayout);
        // Null or empty XML skips the replacer. Otherwise the item's database and full path let
        // the replacer resolve datasources relative to this item.
        string newLayoutXml = String.IsNullOrEmpty(actualLayoutXml) ? actualLayoutXml : m_LayoutDataSourcesReplacer.GetNewLayoutXmlWithRelativeDatasources(actualLayoutXml, p_Item.Database, p_Item.Paths.FullPath);
        // Nothing is saved when the replacer returns identical XML.
        if (!String.IsNullOrEmpty(newLayoutXml) && newLayoutXml != actualLayoutXml)
        {
          // The inner edit context is disposed first, so the save finishes while security is still
          // disabled.
          using (m_SecurityDisablerFactory.CreateSecurityDisabler())
          {
            using (new EditContextWrapper(p_Item))
            {
              m_LayoutField.SetFieldValue(fieldLayout, newLayoutXml);
            }
          }
        }
      }
    }
  }
}
