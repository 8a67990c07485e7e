using Aldevel.UI.Mvc.Models.Resolvers;

namespace Aldevel.UI.Mvc.Models.Recommendations
{
    /// <summary>
    /// Wrapper class for the Related Query Sitecore rendering.
    /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class RelatedQueryModel : SearchModel, IRelatedQueryModel
    {
        #region Constants

        private const string CONSTANT_EXPRESSION_OPTION = "constantExpression";
        private const string ADVANCED_EXPRESSION_OPTION = "advancedExpression";
        private const string EXPRESSION_OPTION = "expression";
        #endregion

        #region Properties

        /// <summary>
        /// Gets the Sitecore item ID of this model instance.
        /// </summary>
        public string SitecoreItemId
        {
            get
            {
                Framework.Items.IItem rendering = BoundRendering.Item;
                // Falls back to the empty GUID when the rendering has no item, so the id is never
                // null.
                return rendering != null ? rendering.ID.Guid.ToString() : System.Guid.Empty.ToString();
            }
        }

        /// <summary>
        /// Gets the title of the recommendations.
        /// </summary>
        public string Title
        {
            get
            {
                return ParametersHelper.GetStringParam("Title");
            }
        }

        /// <summary>
        /// Gets the option specifying whether the rendering should not be displayed if it doesn't have any result.
        /// </summary>
        public bool HideIfNoResults
        {
            // Always false in the page editor, so editors still see the rendering when it has no
            // results.
            get { return !IsInPageEditor && ParametersHelper.GetBoolParam("HideIfNoResults"); }
        }

        /// <summary>
        /// Gets the comma-separated options to use, based on the current query and current filters flags.
        /// </summary>
        public string OptionsToUse
        {
            // Always starts with the constant expression, then adds the filters and query options
            // as flagged, e.g. both flags on gives
            // "constantExpression,advancedExpression,expression".
            get
            {
                System.Collections.Generic.IList<string> options = new System.Collections.Generic.List<string>();
                options.Add(CONSTANT_EXPRESSION_OPTION);

                if (UseCurrentFilters)
                {
                    options.Add(ADVANCED_EXPRESSION_OPTION);
                }

                if (UseCurrentQuery)
                {
                    options.Add(EXPRESSION_OPTION);
                }

                return string.Join(",", options);
            }
        }

        /// <summary>
        /// Gets the flag specifying whether the recommendation should be based on the query.
        /// </summary>
        public bool UseCurrentQuery
        {
            get
            {
                return ParametersHelper.GetBoolParam("UseCurrentQuery");
            }
        }

        /// <summary>
        /// Gets the flag specifying whether the recommendation should be based on the current filters.
        /// </summary>
        public bool UseCurrentFilters
        {
            get
            {
                return ParametersHelper.GetBoolParam("UseCurrentFilters");
            }
        }

        /// <summary>
        /// Gets the value indicating whether the component will search for a SearchInterface up its hierarchy.
        /// </summary>
        public bool BindToSearchInterface
        {
            get
            {
                return ParametersHelper.GetBoolParam("BindToSearchInterface");
            }
        }

        /// <summary>
        /// Gets the name of the recommendations pipeline.
        /// </summary>
        public string RecommendationsPipeline
        {
            // Uses the same query pipeline as the search model.
            get { return QueryPipelineName; }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedQueryModel"/> class.
        /// </summary>
        public RelatedQueryModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedQueryModel"/> class.
        /// </summary>
        /// <param name="p_Configuration">The configuration.</param>
        public RelatedQueryModel(RelatedQueryModelConfiguration p_Configuration) : base(p_Configuration.SearchModelConfiguration)
        {
        }
    }
}
