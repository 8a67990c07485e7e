using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.UI.Helpers;
using Aldevel.UI.Parameters;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Mvc.Models
{
    /// <summary>
    /// Common facet model. Every setting is read from rendering parameters on each access, except
    /// the icon, which is cached once found.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public abstract class FacetBaseModel: BaseModel, IBaseFacetModel
    {
        #region Constants
        private const string FACET_CSS_SELECTOR = ".AldevelFacet";
        #endregion

        #region Properties and Fields

        #region Fields mandatory to configure from UI
        /// <summary>
        /// Each subclass supplies the field. Id, the CSS class and the icon selector all derive
        /// from it.
        /// </summary>
        public abstract string Field
        {
            get;
        }
        #endregion

        #region Generic Facet parameters
        /// <summary>
        /// Gets the AllowedValues parameter. Returns the display modes as specified for this facet.
        /// </summary>
        public string AllowedValues
        {
            get { return ParametersHelper.GetStringParam("FacetAllowedValues"); }
        }

        /// <summary>
        /// Gets the ComputedField parameter. Specify the field to use to compute the number of results.
        /// </summary>
        public string ComputedField
        {
            get
            {
                string computedField = ParametersHelper.GetStringParam("FacetComputedField");
                if (!string.IsNullOrEmpty(computedField))
                {
                    // A configured field name is translated to the index form with the raw flag.
                    // An empty value is returned unchanged.
                    computedField = ToAldevelFieldName(computedField, true);
                }
                return computedField; 
            }
        }

        /// <summary>
        /// Gets the ComputedFieldCaption Parameters. Specify the name that will be used to display the computed value.
        /// Only applicable if a ComputedField has been specified
        /// </summary>
        public string ComputedFieldCaption
        {
            get { return ParametersHelper.GetStringParam("FacetComputedFieldCaption"); }
        }

        /// <summary>
        /// Gets the ComputedFieldCaption Parameters. Specify the string format for the computed value.
        /// Only applicable if a ComputedField has been specified
        /// </summary>
        public string ComputedFieldFormat
        {
            get { return ParametersHelper.GetStringParam("FacetComputedFieldFormat"); }
        }

        /// <summary>
        /// Gets the ComputedFieldOperation Parameters. Specify the string format for the computed value.
        /// Only applicable if a ComputedField has been specified.
        /// Possible values are sum, average and percentage
        /// </summary>
        public string ComputedFieldOperation
        {
            get { return ParametersHelper.GetListValueParam("FacetComputedFieldOperation"); }
        }

        /// <summary>
        /// Gets the EnableCollapse parameter. Returns whether the facet can be collapsed.
        /// </summary>
        public bool EnableCollapse
        {
            get { return ParametersHelper.GetBoolParam("FacetEnableCollapse"); }
        }

        /// <summary>
        /// Gets the EnableFacetSearch parameter. Returns whether this facet can be search.
        /// </summary>
        public bool EnableFacetSearch
        {
            get { return ParametersHelper.GetBoolParam("FacetEnableFacetSearch"); }
        }

        /// <summary>
        /// Gets the EnableMoreLess parameter. Returns whether this facet can show more or less values.
        /// </summary>
        public bool EnableMoreLess
        {
            get { return ParametersHelper.GetBoolParam("FacetEnableMoreLess"); }
        }

        /// <summary>
        /// Gets the EnableSettings parameter. Returns whether this facet contains a settings menu to edit the number of values in a facet, sort the values by alphanumeric or number of results and sort the search results.
        /// </summary>
        public bool EnableSettings
        {
            get { return ParametersHelper.GetBoolParam("FacetEnableSettings"); }
        }

        /// <summary>
        /// Gets the EnableSettingsFacetState parameter. Returns whether this facet contains a facet state toggle in the settings menu from which the user can choose to exclude the facet from the search results.
        /// </summary>
        public bool EnableSettingsFacetState
        {
            get { return ParametersHelper.GetBoolParam("FacetEnableSettingsFacetState"); }
        }

        /// <summary>
        /// Gets the TitleCssClassName for this facet field.
        /// </summary>
        public string FieldCssClassName
        {
            get
            {
                string fieldName = Field;
                // A leading @ and surrounding spaces are removed. For example, "@author " gives
                // ".author". An empty field gives an empty string, so no selector is produced.
                fieldName = (string.IsNullOrEmpty(fieldName)) ? "" : fieldName.TrimStart('@').Trim();

                return (!string.IsNullOrEmpty(fieldName)) ? "." + fieldName : "";
            }
        }

        /// <summary>
        /// Gets whether this facet should be included in the breadcrumb manager.
        /// </summary>
        public bool IncludeInBreadcrumb
        {
            get { return ParametersHelper.GetBoolParam("FacetIncludeInBreadcrumb"); }
        }
        
        /// <summary>
        /// Gets whether this facet should be included in omnibox search.
        /// </summary>
        public bool IncludeInOmnibox
        {
            get { return ParametersHelper.GetBoolParam("FacetIncludeInOmniBox"); }
        }
        
        /// <summary>
        /// Gets the MorePageSize parameter.
        /// </summary>
        public int MorePageSize
        {
            get { return ParametersHelper.GetIntParam("FacetMorePageSize"); }
        }

        /// <summary>
        /// Gets the NumberOfValues parameter.
        /// </summary>
        public int NumberOfValues
        {
            get { return ParametersHelper.GetIntParam("FacetNumberOfValues"); }
        }

        /// <summary>
        /// Gets the NumberOfValuesInBreadcrumb parameter.
        /// </summary>
        public int NumberOfValuesInBreadcrumb
        {
            get { return ParametersHelper.GetIntParam("FacetNumberOfValuesInBreadcrumb"); }
        }

        /// <summary>
        /// Gets the NumberOfValuesInFacetSearch parameter.
        /// </summary>
        public int NumberOfValuesInFacetSearch
        {
            get { return ParametersHelper.GetIntParam("FacetNumberOfValuesInFacetSearch"); }
        }

        /// <summary>
        /// Gets the PreservePosition parameter.
        /// </summary>
        public bool PreservePosition
        {
            get { return ParametersHelper.GetBoolParam("FacetPreservePosition"); }
        }

        /// <summary>
        /// Gets the SearchDelay parameter.
        /// </summary>
        public int SearchDelay
        {
            get { return ParametersHelper.GetIntParam("FacetSearchDelay"); }
        }

        private ImageProperties m_IconProperties;
        /// <summary>
        /// Gets the Icon parameter.
        /// </summary>
        public ImageProperties IconProperties
        {
            get
            {
                // Only a found icon with a non-empty URL is cached. A missing icon is looked up
                // again on every access, and null is returned.
                if (m_IconProperties == null)
                {
                    IImageParameter param = ParametersHelper.GetImageParam("FacetIcon");
                    if (param != null)
                    {
                        // This reads the database of the bound rendering item, so
                        // BoundRendering.Item must be set.
                        var imageProperties = new ImageProperties(param, BoundRendering.Item.Database, UrlUtilities);
                        if (!string.IsNullOrEmpty(imageProperties.Url))
                        {
                            m_IconProperties = imageProperties;
                        }
                    }
                }

                return m_IconProperties;
            }
        }

        /// <summary>
        /// Gets the Title parameter.
        /// </summary>
        public string Title
        {
            get { return ParametersHelper.GetStringParam("FacetTitle"); }
        }

        #endregion

        /// <summary>
        /// Gets the Id. Always Unique.
        /// </summary>
        public override string Id
        {
            get
            {
                // The Id combines the item and the field, so two facets on different fields get
                // distinct ids.
                return GetUniqueID("ItemId", this.Field);
            }
        }
        #endregion

        #region Logger
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Helpers
        // The CSSRuleBuilder builds css rules taking into account that colon (:) or dot (.) can be used in the facet id. 
        protected readonly CssRuleBuilder m_CssRuleBuilder = new CssRuleBuilder();

        protected Aldevel.Framework.Utils.IUrlUtilities UrlUtilities { get; set; }
        #endregion

        #region Constructor
        public FacetBaseModel()
        {
        }

        public FacetBaseModel(FacetModelConfiguration p_FacetModelConfiguration)
            : base(p_FacetModelConfiguration)
        {
            Precondition.NotNull(p_FacetModelConfiguration, () => p_FacetModelConfiguration);

            UrlUtilities = p_FacetModelConfiguration.UrlUtilities;
        }
        #endregion

        #region Base class implementation
        #region Validation callback
        /// <summary>
        /// Callback invoked by the Validate() method to validate the component model.
        /// </summary>
        /// <param name="p_ErrorReport">The report in which we must put the errors we detect</param> 
        protected override void OnValidateModel(ErrorReport p_ErrorReport)
        {
            base.OnValidateModel(p_ErrorReport);
            // Only negative counts are rejected. Zero passes validation.
            if (NumberOfValues < 0) p_ErrorReport.AddError(Labels["The number of values must be greater than zero."]);
        }

        #endregion

        #endregion

        #region Methods
        public virtual string GetIconCss()
        {
            return GetIconCss(FACET_CSS_SELECTOR);
        }

        public string GetIdCssSelector(string p_Format)
        {
            s_Logger.TraceEntering("GetIdCssSelector");
            Precondition.NotEmpty(p_Format, () => p_Format);
            // p_Format must contain {0}. An empty Id yields an empty selector rather than a
            // malformed one.
            string result = string.IsNullOrEmpty(Id) ? "" : string.Format(p_Format, Id);
            s_Logger.TraceExiting("GetIdCssSelector");
            return result;
        }

        #endregion

        #region Private Methods
        protected virtual string GetIconCss(string p_BaseFacetCssSelector)
        {
            s_Logger.TraceEntering("GetIconCss");
            Precondition.NotEmpty(p_BaseFacetCssSelector, () => p_BaseFacetCssSelector);

            // IconProperties can be null when no icon is configured, so callers must only request
            // icon CSS once an icon exists.
            string cssRule = m_CssRuleBuilder.BuildCssRule(
                p_BaseFacetCssSelector + GetIdCssSelector("[data-id=\"{0}\"]") + " .aldevel-facet-header > .aldevel-icon-custom",
                new List<string>
                {
                    "background-position: 0;",
                    "background-image: url('" + IconProperties.Url + "');",
                    "float: left",
                    "margin-right: 5px",
                    IconProperties.WidthCssAttribute,
                    IconProperties.HeightCssAttribute
                }
            );
            s_Logger.TraceExiting("GetIconCss");
            return cssRule;
        }

        #endregion
    }
}
