/*
 * Creates an item during Sitecore's add-from-template pipeline and, for configured templates,
 * fills in the data sources of the branch renderings. Process creates the item through the
 * fallback provider and stores it on the args. It then checks the item's template against
 * TemplatesToExpand and, on a match, hands the item to the branch datasource resolver. Any
 * exception is logged and swallowed rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.UI;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Data.Managers;
using Sitecore.Diagnostics;
using Sitecore.Pipelines.ItemProvider.AddFromTemplate;

namespace Aldevel.SearchProvider.Processors
{
    public class UIResolveBranchRenderingDataSourcesProcessor : AddFromTemplateProcessor
    {
        #region Attributes
        private readonly IBranchRenderingsDatasourceResolver m_BranchRenderingsDatasourceResolver;

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType); 

        #endregion
        
        #region Properties

        /// <summary>
        /// Holds template IDs as strings, and each must parse as a Sitecore ID. The list starts
        /// empty, so no item is expanded until entries are added.
        /// </summary>
        public List<string> TemplatesToExpand { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Supplies the concrete resolver, while the internal constructor accepts any
        /// implementation.
        /// </summary>
        public UIResolveBranchRenderingDataSourcesProcessor() : this(new BranchRenderingsDatasourceResolver())
        {
        }

        internal UIResolveBranchRenderingDataSourcesProcessor(IBranchRenderingsDatasourceResolver p_BranchRenderingsDatasourceResolver)
        {
            Precondition.NotNull(p_BranchRenderingsDatasourceResolver, () => p_BranchRenderingsDatasourceResolver);
                
            m_BranchRenderingsDatasourceResolver = p_BranchRenderingsDatasourceResolver;
            TemplatesToExpand = new List<string>();
        }

        #endregion
        
        #region Expanding Item

        protected bool ShouldProcessItem(IItem p_Item)
        {
            // Comparing parsed IDs rather than raw strings means differences in brace or letter
            // formatting still match. An empty list yields false.
            return TemplatesToExpand.Any(toExpand => ID.Parse(p_Item.TemplateID) == ID.Parse(toExpand));
        }

        #endregion

        #region Overriden Methods

        public override void Process(AddFromTemplateArgs p_AddFromTemplateArgs)
        {
            Precondition.NotNull(p_AddFromTemplateArgs, () => p_AddFromTemplateArgs);

            // An aborted pipeline returns before any item is created.
            if (p_AddFromTemplateArgs.Aborted)
            {
                return;
            }

            try
            {
                ItemProviderBase fallbackProvider = p_AddFromTemplateArgs.FallbackProvider;
                Item addedItem = fallbackProvider.AddFromTemplate(p_AddFromTemplateArgs.ItemName, p_AddFromTemplateArgs.TemplateId, p_AddFromTemplateArgs.Destination, p_AddFromTemplateArgs.NewId);
                // The item is published here, before resolution, so the args still carry it if the
                // resolver throws.
                p_AddFromTemplateArgs.ProcessorItem = p_AddFromTemplateArgs.Result = addedItem;

                var item = new ItemWrapper(addedItem);
                if (ShouldProcessItem(item))
                {
                    m_BranchRenderingsDatasourceResolver.ResolveAllBranchDatasourcePaths(item);
                }

                // Result is set as soon as the item exists and again after datasource resolution.
                p_AddFromTemplateArgs.ProcessorItem = p_AddFromTemplateArgs.Result = item.SitecoreItem;
            }
            catch (Exception ex)
            {
                // The error is only logged, so the pipeline continues. If the item creation itself
                // failed, Result stays unset.
                string message = string.Format("An error occurred in the '{0}' processor. See Sitecore logs for more details.", this.GetType().FullName);
                s_Logger.Error(message, ex);
            }
        }

        #endregion
    }
}
