/*
 * Produces layout XML in which each rendering datasource found through a "$name" segment is
 * repointed to the matching item beneath the current item. It parses the XML, walks the valid
 * renderings and asks the path resolver for each new location. When an item exists there, it sets
 * the rendering's datasource to that item's ID and copies every field from the old datasource onto
 * it. The parsed context is then serialized back to XML and returned, whether or not any rendering
 * changed.
 */
using System;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.UI.Core.Layouts;

namespace Aldevel.UI.Core.DataSources
{
  [Obsolete("Use \"Aldevel.Framework.UI.LayoutDataSourcesReplacer\" instead.")]
  public class LayoutDataSourcesReplacer : ILayoutDataSourcesReplacer
  {
    private readonly IItemFieldsDuplicator m_ItemFieldsDuplicator;
    private readonly IRelativeDataSourceRenderingPathResolver m_RelativeDataSourceRenderingPathResolver;
    private readonly ILayoutDefinitionHelper m_LayoutDefinitionHelper;
    private readonly ILayoutDefinitionParser m_LayoutDefinitionParser;

    public LayoutDataSourcesReplacer(
      IItemFieldsDuplicator p_ItemFieldsDuplicator,
      IRelativeDataSourceRenderingPathResolver p_RelativeDataSourceRenderingPathResolver,
      ILayoutDefinitionHelper p_LayoutDefinitionHelper, ILayoutDefinitionParser p_LayoutDefinitionParser)
    {
      Precondition.NotNull(p_ItemFieldsDuplicator, () => p_ItemFieldsDuplicator);
      Precondition.NotNull(p_RelativeDataSourceRenderingPathResolver, () => p_RelativeDataSourceRenderingPathResolver);
      Precondition.NotNull(p_LayoutDefinitionHelper, () => p_LayoutDefinitionHelper);
      Precondition.NotNull(p_LayoutDefinitionParser, () => p_LayoutDefinitionParser);

      m_ItemFieldsDuplicator = p_ItemFieldsDuplicator;
      m_RelativeDataSourceRenderingPathResolver = p_RelativeDataSourceRenderingPathResolver;
      m_LayoutDefinitionHelper = p_LayoutDefinitionHelper;
      m_LayoutDefinitionParser = p_LayoutDefinitionParser;
    }

    public string GetNewLayoutXmlWithRelativeDatasources(string p_ValidLayoutFieldXml, IDatabaseWrapper p_Database, string p_CurrentItemPath)
    {
      Precondition.NotEmpty(p_ValidLayoutFieldXml, () => p_ValidLayoutFieldXml);
      Precondition.NotNull(p_Database, () => p_Database);
      Precondition.NotEmpty(p_CurrentItemPath, () => p_CurrentItemPath);

      var context = m_LayoutDefinitionParser.Parse(p_ValidLayoutFieldXml);
      // Renderings with an empty datasource are skipped, and ToList fully enumerates the
      // renderings before the loop starts assigning datasources.
      m_LayoutDefinitionHelper.GetAllValidRenderings(context).ToList().Where(rendering => !String.IsNullOrEmpty(rendering.Datasource)).ForEach(rendering =>
      {
        // A datasource that resolves to no item, or whose full path yields an empty relative path
        // (no "$name" segment), leaves the rendering unchanged.
        var datasource = p_Database.GetItem(rendering.Datasource);
        if (datasource != null)
        {
          string newRelativeDatasource = m_RelativeDataSourceRenderingPathResolver.ResolveNewRelativeRenderingDatasource(datasource.Paths.FullPath, p_CurrentItemPath);
          if (!String.IsNullOrEmpty(newRelativeDatasource))
          {
            var newDatasource = p_Database.GetItem(newRelativeDatasource);
            // The target must already exist, because nothing is created here; if it is missing,
            // the rendering keeps its old datasource and no fields are copied.
            if (newDatasource != null)
            {
              rendering.Datasource = newDatasource.ID.ToString();

              m_ItemFieldsDuplicator.CopyAllFieldsFromItemToTarget(datasource, newDatasource);
            }
          }
        }
      });
      return context.ToXml();
    }
  }
}
