/*
 * Rewrites a layout field's XML so each rendering datasource points at a counterpart item found
 * relative to the current item. It then copies the original datasource's fields onto that
 * counterpart. The XML is parsed into a layout definition, and the valid renderings with a
 * datasource are walked. For each rendering, the original item's full path and the current item
 * path go to the path resolver, and if the resolved item exists the rendering's datasource becomes
 * that item's ID. The changed definition is serialized back to XML.
 */
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Security;

namespace Aldevel.Framework.UI
{
    public class LayoutDataSourcesReplacer : ILayoutDataSourcesReplacer
    {
        private readonly ILayoutDefinitionParser m_LayoutDefinitionParser;

        private readonly IItemFieldsDuplicator m_ItemFieldsDuplicator;
        private readonly IRelativeDataSourceRenderingPathResolver m_RelativeDataSourceRenderingPathResolver;
        private readonly ILayoutDefinitionHelper m_LayoutDefinitionHelper;

        /// <summary>
        /// The default constructor wires in the concrete implementations. The field duplicator is
        /// built with a security-disabler factory.
        /// </summary>
        public LayoutDataSourcesReplacer() :
            this(new ItemFieldsDuplicator(new SecurityDisablerFactory()), new RelativeDataSourceRenderingPathResolver(), new LayoutDefinitionHelper(), new LayoutDefinitionWrapper())
        {
        }

        public LayoutDataSourcesReplacer(IItemFieldsDuplicator p_ItemFieldsDuplicator, IRelativeDataSourceRenderingPathResolver p_RelativeDataSourceRenderingPathResolver, ILayoutDefinitionHelper p_LayoutDefinitionHelper, ILayoutDefinitionParser p_LayoutDefinitionParser)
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

            var layoutDefinition = m_LayoutDefinitionParser.Parse(p_ValidLayoutFieldXml);

            // ToList gathers all qualifying renderings before any datasource is changed inside the
            // loop.
            m_LayoutDefinitionHelper.GetAllValidRenderings(layoutDefinition).Where(rendering => !string.IsNullOrEmpty(rendering.Datasource)).ToList().ForEach(rendering =>
                {
                    var datasourceOriginalItem = p_Database.GetItem(rendering.Datasource);

                    // A datasource that does not resolve to an item is left unchanged.
                    if (datasourceOriginalItem != null)
                    {
                        var newRenderingDatasourcePath = m_RelativeDataSourceRenderingPathResolver.ResolveNewRelativeRenderingDatasource(datasourceOriginalItem.Paths.FullPath, p_CurrentItemPath);

                        // An empty resolved path, or a resolved path with no item, leaves this
                        // rendering's datasource as it was and copies nothing.
                        if (!string.IsNullOrEmpty(newRenderingDatasourcePath))
                        {
                            var newRelativeDatasourceItem = p_Database.GetItem(newRenderingDatasourcePath);

                            if (newRelativeDatasourceItem != null)
                            {
                                // The datasource is stored as the counterpart's ID string, not its
                                // path.
                                rendering.Datasource = newRelativeDatasourceItem.ID.ToString();

                                // Fields are copied only when both items exist, once for every
                                // rendering that resolves to this counterpart.
                                m_ItemFieldsDuplicator.CopyAllFieldsFromItemToTarget(datasourceOriginalItem, newRelativeDatasourceItem);
                            }
                        }
                    }
                });

            // The XML reflects every datasource swap made above.
            return layoutDefinition.ToXml();
        }
    }
}
