/*
 * Distance facet shown as a slider. Each setting is read from a rendering parameter on every
 * access, with fallbacks only for the separator ("-") and the graph step count (10). The options
 * writer comes from the configuration or, through InitializeHelpers, is a new
 * DistanceFacetSliderModelOptionsWriter, and GetJavaScriptInitializationOptions hands the model
 * itself to it. ValidateModel starts a fresh report and checks only the value caption.
 */
#region

using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Renderings;
using Aldevel.UI.Mvc.Models.ModelValidators;
using Aldevel.UI.Mvc.Models.Writers;
using System;

#endregion

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DistanceFacetSliderModel : DistanceFacetModel, IDistanceFacetSliderModel
    {
        #region Fields

        private const string FACET_SLIDER_CSS_SELECTOR = ".AldevelFacetRange";
        /// <summary>
        /// Matches any "{" that does not start "{0}" or "{1}", and any "}" not preceded by "{0" or
        /// "{1", so a caption may use braces only as those two placeholders. Example: "{0} to {1}
        /// km" has no match and is valid, while "{2} km" matches at its "{" and is rejected.
        /// </summary>
        private const string REGEX_CAPTION_VALIDATION = @"(?!\{[01]\})\{|(?<!\{[01])\}";

        public const string DEFAULT_SEPARATOR = "-";
        public const int DEFAULT_GRAPH_STEPS = 10;

        #endregion Fields

        #region Properties

        protected IJavaScriptWriter<IDistanceFacetSliderModel> InitializationOptionsWriter { get; set; }

        public int SliderStart { get { return ParametersHelper.GetIntParam("FacetSliderStart"); } }

        public int SliderEnd { get { return ParametersHelper.GetIntParam("FacetSliderEnd"); } }

        public int NumberOfSteps { get { return ParametersHelper.GetIntParam("FacetSliderNumberOfSteps"); } }

        public bool CanSetMinimumValue { get { return ParametersHelper.GetBoolParam("FacetSliderRange"); } }

        public string Separator
        {
            get
            {
                var separator = ParametersHelper.GetStringParam("FacetSliderSeparator");
                // A null or empty parameter falls back to DEFAULT_SEPARATOR.
                if (!string.IsNullOrEmpty(separator))
                {
                    return separator;
                }
                return DEFAULT_SEPARATOR;
            }
        }

        public bool DisplayGraph { get { return ParametersHelper.GetBoolParam("FacetSliderDisplayGraph"); } }

        /// <summary>
        /// Zero counts as unset and gives 10; any other value, negatives included, passes through.
        /// </summary>
        public int GraphSteps
        {
            get
            {
                var graphSteps = ParametersHelper.GetIntParam("FacetSliderGraphSteps");
                if (graphSteps != 0)
                {
                    return graphSteps;
                }

                return DEFAULT_GRAPH_STEPS;
            }
        }

        public int GraphAnimationDuration { get { return ParametersHelper.GetIntParam("FacetSliderAnimationDuration"); } }

        public string ValueCaption { get { return ParametersHelper.GetStringParam("FacetSliderValueCaption"); } }

        #endregion

        #region Constructors

        public DistanceFacetSliderModel()
        {
        }

        public DistanceFacetSliderModel(DistanceFacetSliderModelConfiguration p_SliderModelConfiguration)
            : base(p_SliderModelConfiguration)
        {
            Precondition.NotNull(p_SliderModelConfiguration, () => p_SliderModelConfiguration);
            Precondition.NotNull(p_SliderModelConfiguration.InitializationOptionsWriter, () => p_SliderModelConfiguration.InitializationOptionsWriter);

            InitializationOptionsWriter = p_SliderModelConfiguration.InitializationOptionsWriter;
        }

        #endregion

        public override string GetIconCss()
        {
            return GetIconCss(FACET_SLIDER_CSS_SELECTOR);
        }

        public string GetJavaScriptInitializationOptions()
        {
            return InitializationOptionsWriter.GetJavaScriptObject(this);
        }

        protected override void InitializeHelpers(IRendering p_Rendering)
        {
            base.InitializeHelpers(p_Rendering);
            // This writer takes no Sitecore context, unlike the range model's writer.
            InitializationOptionsWriter = new DistanceFacetSliderModelOptionsWriter();
        }

        public override ErrorReport ValidateModel()
        {
            // Builds a new report and does not call base validation, so the distance field name
            // check of DistanceFacetModel is not part of this result.
            var errorReport = new ErrorReport();
            ValidateCaption(errorReport);
            return errorReport;
        }

        #region Methods

        private void ValidateCaption(ErrorReport p_Report)
        {
            // A caption that matches the pattern anywhere adds one error, however many stray
            // braces it contains.
            if (Regex.IsMatch(ValueCaption, REGEX_CAPTION_VALIDATION))
            {
                p_Report.AddError(Labels["Slider caption is not valid."]);
            }
        }

        #endregion
    }
}
