using Aldevel.Framework.Fields;
using Sitecore.Data.Items;
using Aldevel.Framework.Security;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.UI
{
  /// <summary>
  /// Resolves branch relative renderings datasources by making all presentation rendering (layout and final layout) 
  /// defined on the branch items and its children using relative datasource resolving to full local path datasource.
  /// </summary>
  public class BranchRenderingsDatasourceResolver : IBranchRenderingsDatasourceResolver
  {
    /// <summary>
    /// Rewrites relative data sources in both the shared and final layout fields of an item created
    /// from a branch.
    /// </summary>
    private readonly ILayoutDataSourcesReplacer m_LayoutDataSourcesReplacer;
    private readonly ILayoutField m_LayoutField;
    private readonly ISecurityDisablerFactory m_SecurityDisablerFactory;

    /// <summary>
    /// Constructor required for pipeline processor creation (once per session).
    /// </summary>
    public BranchRenderingsDatasourceResolver() :
        this(
        new LayoutDataSourcesReplacer(),
        new LayoutFieldWrapper(),
        new SecurityDisablerFactory())
    {
    }

    public BranchRenderingsDatasourceResolver(ILayoutDataSourcesReplacer p_LayoutDataSourcesReplacer, ILayoutField p_LayoutField, ISecurityDisablerFactory p_SecurityDisablerFactory)
    {
      Precondition.NotNull(p_LayoutDataSourcesReplacer, () => p_LayoutDataSourcesReplacer);
      Precondition.NotNull(p_LayoutField, () => p_LayoutField);
      Precondition.NotNull(p_SecurityDisablerFactory, () => p_SecurityDisablerFactory);

      m_LayoutDataSourcesReplacer = p_LayoutDataSourcesReplacer;
      m_LayoutField = p_LayoutField;
      m_SecurityDisablerFactory = p_SecurityDisablerFactory;
    }

    /// <summary>
    /// Method to resolves all relative datasource to fully qualified local path datasources for a given item and its children.
    /// </summary>
    /// <param name="p_Item">The item to resolve the branch datasources path.</param>
    public void ResolveAllBranchDatasourcePaths(IItem p_Item)
    {
      Precondition.NotNull(p_Item, () => p_Item);

      // Both fields are handled because renderings can be set in either.
      TryReplaceDatasourcesForFieldInItem(p_Item, SitecoreFieldsConstants.LayoutField);
      TryReplaceDatasourcesForFieldInItem(p_Item, SitecoreFieldsConstants.FinalLayoutField);
    }

    private void TryReplaceDatasourcesForFieldInItem(IItem p_Item, Sitecore.Data.ID p_FieldId)
    {
      IItemField layoutField = p_Item.GetItemField(p_FieldId);

      if (layoutField != null)
      {
        string currentLayoutXml = m_LayoutField.GetFieldValue(layoutField);

        // The item's full path is the base the relative data sources are resolved against.
        string newLayoutXml = string.IsNullOrEmpty(currentLayoutXml) ? currentLayoutXml : m_LayoutDataSourcesReplacer.GetNewLayoutXmlWithRelativeDatasources(currentLayoutXml, p_Item.Database, p_Item.Paths.FullPath);

        // Writes only on a real change, so an empty result never clears the field and unchanged
        // items are not edited.
        if (!string.IsNullOrEmpty(newLayoutXml) && newLayoutXml != currentLayoutXml)
        {
          // Security is disabled so the edit succeeds whatever the current user's rights; the edit
          // context wraps the write and closes before security is restored.
          using (m_SecurityDisablerFactory.CreateSecurityDisabler())
          {
            using (new EditContextWrapper(p_Item))
            {
              m_LayoutField.SetFieldValue(layoutField, newLayoutXml);
            }
          }
        }
      }
    }
  }
}
