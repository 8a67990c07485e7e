/*
 * Builds the view model for one search tab rendering. Each property reads a rendering parameter
 * through ParametersHelper or derives a value from one: the tab id, the sort criteria, the
 * external sources and collections, and the filter and boosting expressions built against the
 * search index of the bound item. InitializationOptions hands the model itself to the JavaScript
 * writer, which reads those properties back to produce the tab's options. Collaborators come
 * either from the injecting constructor or, for instances made by the empty constructor, from
 * InitializeHelpers, and one of these must run before any property that uses them. Icon properties
 * are computed lazily, once per instance, and feed GetIconCss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Analytics;
using Aldevel.Framework;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Analytics;
using Aldevel.UI.Expressions;
using Aldevel.UI.Extensions;
using Aldevel.UI.Helpers;
using Aldevel.UI.Mvc.Models.Resolvers;
using Aldevel.UI.Parameters;
using Aldevel.UI.State;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.ContentSearch.Security;

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class TabModel : BaseModel, ITabModel
    {
        #region Constants

        /// <summary>
        /// CSS class of the tab container; GetIconCss scopes its generated selector under it, so
        /// the icon rule only matches anchors inside that container.
        /// </summary>
        private const string TAB_CONTAINER_CSS_CLASS = "aldevel-tab-section";

        #endregion

        #region Attributes

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used to write tabs' configuration object in Aldevel.Search.js script
        /// </summary>
        private IJavaScriptWriter<ITabModel> m_JavaScriptWriter;

        private ISitecoreHelper m_SitecoreHelper;

        private IImagePropertiesFactory m_ImagePropertiesFactory;

        private IExpressionBuilderFactory m_ExpressionBuilderFactory;

        private ISortCriteriaResolver m_SortCriteriaResolver;

        private IDefaultSortResolver m_DefaultSortResolver;

        /// <summary>
        /// Lazily resolved, so the TabIcon parameter and the image lookup run at most once per
        /// instance; the value is null when no usable icon exists. It is recreated whenever the
        /// helpers are initialized.
        /// </summary>
        private Lazy<IImageProperties> m_IconProperties;

        private CssRuleBuilder m_CssRuleBuilder;

        #endregion

        #region Tab Properties

        /// <inheritdoc />
        public string TabId
        {
            // Passes the ItemId parameter name and the caption to the base class; the same value
            // is reused as the anchor id in the selector that GetIconCss builds.
            get { return GetUniqueID("ItemId", TabCaption); }
        }

        /// <inheritdoc />
        public string TabCaption
        {
            get { return ParametersHelper.GetStringParam("TabCaption"); }
        }


        /// <inheritdoc />
        public IImageProperties IconProperties
        {
            get { return m_IconProperties.Value; }
        }

        /// <inheritdoc />
        public string TabSort
        {
            get
            {
                // The resolver was constructed with this model, so it builds the criteria from the
                // model's own properties. The text of SortType.Field is then replaced by the
                // resolved DefaultSortField, and the whole string is lower-cased.
                var l_SortCriteria = m_SortCriteriaResolver.BuildSortCriteria();
                // Format the @field sort criteria to the correct field name
                l_SortCriteria = l_SortCriteria.Replace(SortType.Field.ToString(), DefaultSortField)
                    .ToLowerInvariant();

                return l_SortCriteria;
            }
        }

        /// <inheritdoc />
        public IEnumerable<string> ExternalContentCollections
        {
            get
            {
                // Empty unless ExternalData is licensed, the parameter is set and
                // IsAldevelCloudPlatform is false.
                IEnumerable<string> l_Collections = Enumerable.Empty<string>();
                // Checked first, so without the license the parameter is never read.
                if (LicenseManager.IsFeatureEnabled(LicenseFeature.ExternalData))
                {
                    var l_State = ParametersHelper.GetObjectParam<CheckboxMultilistState>("ExternalContentCollections");
                    if (l_State != null)
                    {
                        // On the cloud platform the selection is dropped, and a warning is logged
                        // only when something was actually selected, so an empty selection stays
                        // silent.
                        if (!Configuration.IsAldevelCloudPlatform)
                        {
                            l_Collections = l_State.SelectedItems;
                        }
                        else if (l_State.SelectedItems.Count > 0)
                        {
                            s_Logger.Warn("Some external collections are set in the Aldevel Tab component parameters. They will be ignored since a Aldevel Cloud index is being queried.");
                        }
                    }
                }

                return l_Collections;
            }
        }

        /// <inheritdoc />
        public IEnumerable<string> ExternalContentSources
        {
            get
            {
                // Unlike the collections, sources are not suppressed when IsAldevelCloudPlatform
                // is set. Only the license decides.
                return !LicenseManager.IsFeatureEnabled(LicenseFeature.ExternalData) ? Enumerable.Empty<string>() : ParametersHelper.GetEnumerableParam("ExternalContentSources");
            }
        }

        /// <inheritdoc />
        public string TabFilterExpression
        {
            get
            {
                // The index is resolved from the item bound to the rendering. If none is found,
                // the null-conditional leaves the context null, the using statement accepts a null
                // resource, and the expression stays empty.
                var l_SearchIndex = m_SitecoreHelper.GetSearchIndex(BoundRendering.Item.ToIndexable());
                var l_FilterExpression = "";
                // Security checks are disabled for this context, which serves only to build the
                // expression from FilterRules and is disposed right after.
                using (var l_Context = l_SearchIndex?.CreateSearchContext(SearchSecurityOptions.DisableSecurityCheck))
                {
                    if (l_Context != null)
                    {
                        l_FilterExpression =
                            m_ExpressionBuilderFactory.CreateFilterExpressionBuilder(l_Context, RulesHelper)
                                .AddFilterRules(FilterRules)
                                .BuildExpression();
                    }
                }

                return l_FilterExpression;
            }
        }

        /// <inheritdoc />
        public string TabBoostingExpression
        {
            get
            {
                // Unlike the filter, the boost builder takes the index itself rather than a search
                // context, so nothing here needs disposing; with no index the result is empty.
                var l_SearchIndex = m_SitecoreHelper.GetSearchIndex(BoundRendering.Item.ToIndexable());

                var l_BoostingExpression = "";
                if (l_SearchIndex != null)
                {
                    var l_Builder = m_ExpressionBuilderFactory.CreateBoostExpressionBuilder(l_SearchIndex, RulesHelper, m_SitecoreHelper);
                    l_Builder.AddBoostingRules(BoostingRules);
                    l_BoostingExpression = l_Builder.BuildExpression();
                }

                return l_BoostingExpression;
            }
        }

        /// <inheritdoc />
        public string InitializationOptions
        {
            // Every read re-runs the writer, and the writer reads the other properties, so the
            // index lookups and expressions are rebuilt each time; none of them is cached.
            get { return m_JavaScriptWriter.GetJavaScriptObject(this); }
        }

        /// <inheritdoc />
        public string GetIconCss()
        {
            s_Logger.TraceEntering("GetIconCss");
            var l_IconCss = "";
            // The first read triggers the lazy InitializeIconProperties.
            var l_IconProperties = IconProperties;
            if (l_IconProperties != null)
            {
                // If TabId were t1, the selector would be .aldevel-tab-section a#t1 >
                // .aldevel-icon; the width and height declarations are taken unchanged from the
                // image properties.
                l_IconCss += m_CssRuleBuilder.BuildCssRule($".{TAB_CONTAINER_CSS_CLASS} a#{TabId} > .aldevel-icon", new List<string>
                {
                    "background-position: 0;",
                    "background-size: contain",
                    $"background-image: url('{l_IconProperties.Url}');",
                    l_IconProperties.WidthCssAttribute,
                    l_IconProperties.HeightCssAttribute
                });
            }
            s_Logger.TraceExiting("GetIconCss");
            return l_IconCss;
        }

        /// <inheritdoc />
        public IEnumerable<string> ExcludedItemIds
        {
            get
            {
                // Each selected item maps to its ItemId field when set, otherwise to its own ID.
                // Select is deferred, so the mapping runs only when the sequence is enumerated.
                return ParametersHelper.GetListItemsParam("ExcludeComponents").Select(GetReferencedItemId);
            }
        }

        /// <inheritdoc />
        public string DefaultSortType
        {
            get
            {
                return ParametersHelper.GetStringParam("DefaultSortType");
            }
        }

        /// <inheritdoc />
        public string DefaultSortDirection
        {
            get
            {
                return ParametersHelper.GetStringParam("DefaultSortDirection");
            }
        }

        /// <inheritdoc />
        public string DefaultSortField
        {
            get
            {
                var l_FieldParam = ParametersHelper.GetStringParam("DefaultSortField");

                // The raw parameter, which may be empty, is resolved against the site context by
                // the resolver; TabSort substitutes the result into the sort criteria.
                return m_DefaultSortResolver.GetDefaultSortField(l_FieldParam, SitecoreContext);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Empty constructor used for automatic search model deserialization (JavaScript writing)
        /// </summary>
        public TabModel()
        {
        }

        /// <summary>
        /// Checks the four injected collaborators before storing them and builds the remaining ones
        /// itself. The sort resolvers receive this model, so they can call back into its
        /// parameter-based properties.
        /// </summary>
        public TabModel(BaseModelConfiguration p_BaseModelConfiguration, ISitecoreHelper p_SitecoreHelper, IJavaScriptWriter<ITabModel> p_JavaScriptWriter, IImagePropertiesFactory p_ImagePropertiesFactory, IExpressionBuilderFactory p_ExpressionBuilderFactory) : base(p_BaseModelConfiguration)
        {
            Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
            Precondition.NotNull(p_JavaScriptWriter, () => p_JavaScriptWriter);
            Precondition.NotNull(p_ImagePropertiesFactory, () => p_ImagePropertiesFactory);
            Precondition.NotNull(p_ExpressionBuilderFactory, () => p_ExpressionBuilderFactory);

            m_SitecoreHelper = p_SitecoreHelper;
            m_JavaScriptWriter = p_JavaScriptWriter;
            m_ImagePropertiesFactory = p_ImagePropertiesFactory;
            m_ExpressionBuilderFactory = p_ExpressionBuilderFactory;
            m_CssRuleBuilder = new CssRuleBuilder();
            // Bound to InitializeIconProperties, which reads ParametersHelper and BoundRendering,
            // so the value must not be evaluated before the rendering is available.
            m_IconProperties = new Lazy<IImageProperties>(InitializeIconProperties);
            m_DefaultSortResolver = new DefaultSortResolver(this);
            m_SortCriteriaResolver = new SortCriteriaResolver(this, p_BaseModelConfiguration.LocalizedStringFetcher);
        }

        /// <summary>
        /// Used by ExcludedItemIds. It prefers the item's ItemId field and falls back to the item's
        /// ID, formatted for rendering, when the field is null or empty.
        /// </summary>
        private string GetReferencedItemId(IItem item)
        {
            var itemId = item.GetFieldValue("ItemId");

            if (!string.IsNullOrEmpty(itemId))
            {
                return itemId;
            }

            return item.ID.ToStringSafeForRendering();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// After the base class sets up its helpers for the rendering, every collaborator is
        /// replaced with a default implementation, including any that were injected. The localized
        /// string fetcher comes from the default factory rather than from the base configuration.
        /// </summary>
        protected override void InitializeHelpers(IRendering p_Rendering)
        {
            base.InitializeHelpers(p_Rendering);
            
            m_SitecoreHelper = new SitecoreHelper();
            m_JavaScriptWriter = new TabModelOptionsWriter();
            m_ImagePropertiesFactory = new ImagePropertiesFactory(new UrlUtilities());
            m_ExpressionBuilderFactory = new ExpressionBuilderFactory();
            m_CssRuleBuilder = new CssRuleBuilder();
            m_IconProperties = new Lazy<IImageProperties>(InitializeIconProperties);
            m_DefaultSortResolver = new DefaultSortResolver(this);
            m_SortCriteriaResolver = new SortCriteriaResolver(this, LocalizedStringFetcherFactory.GetDefault());

        }

        /// <summary>
        /// Returns null when the TabIcon parameter is missing or the computed URL is null or empty,
        /// so GetIconCss emits no rule in those cases. The image is resolved in the database of the
        /// bound item.
        /// </summary>
        private IImageProperties InitializeIconProperties()
        {
            var imageParameter = ParametersHelper.GetImageParam("TabIcon");
            IImageProperties imageProperties = null;

            if (imageParameter != null)
            {
                var computedProperties = m_ImagePropertiesFactory.CreateImageProperties(BoundRendering.Item.Database, imageParameter);
                if (!string.IsNullOrEmpty(computedProperties.Url))
                {
                    imageProperties = computedProperties;
                }
            }
            return imageProperties;
        }

        #endregion
    }
}
