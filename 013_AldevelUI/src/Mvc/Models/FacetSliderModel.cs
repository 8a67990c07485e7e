using Aldevel.Framework;
using Aldevel.Framework.CNL;
using System;
using System.Text.RegularExpressions;

namespace Aldevel.UI.Mvc.Models
{
    /// <summary>
    /// Represents the FacetSliderModel.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FacetSliderModel : FacetModel, IFacetSliderModel
    {
        #region Constants

        /// <summary>
        /// The facet slider CSS selector.
        /// </summary>
        private const string FACET_SLIDER_CSS_SELECTOR = ".AldevelFacetRange";

        /// <summary>
        /// The regex caption validation
        /// </summary>
        private const string REGEX_CAPTION_VALIDATION = @"(?!\{[01]\})\{|(?<!\{[01])\}";

        /// <summary>
        /// The separator string to separate values (ie. 4-8)
        /// </summary>
        public const string DEFAULT_SEPARATOR = "-";

        /// <summary>
        /// Displays the slider steps number
        /// </summary>
        public const int DEFAULT_GRAPH_STEPS = 10;

        #endregion

        #region Properties

        /// <summary>
        /// The writer instance that is used to write the slider properties to the javascript.
        /// It can be of type FacetSliderModelOptionsWriter or a mock writer for testing purposes.
        /// Since this class also inherits from FacetModel, we must use a reference that is not
        /// constrained if we don't want cast exceptions...
        /// </summary>
        protected IJavaScriptWriter<IFacetSliderModel> InitializationOptionsWriter { get; set; }

        /// <summary>
        /// Gets the lower boundary of the slider.
        /// </summary>
        public int SliderStart
        {
            // FacetSliderStart and FacetSliderEnd are used only when SliderAutoGenerateRange is
            // false, and ValidateNumericalBoundaries requires start < end.
            get { return ParametersHelper.GetIntParam("FacetSliderStart"); }
        }

        /// <summary>
        /// Gets the upper boundary of the slider.
        /// </summary>
        public int SliderEnd
        {
            get { return ParametersHelper.GetIntParam("FacetSliderEnd"); }
        }

        /// <summary>
        /// Gets the lower boundary of the slider when it is a date.
        /// </summary>
        public DateTime SliderDateStart
        {
            // A missing date is seen as DateTime.MinValue, which ValidateDateBoundaries reports as
            // an empty slider date.
            get { return ParametersHelper.GetDateTimeParam("FacetSliderDateStart"); }
        }

        /// <summary>
        /// Gets the upper boundary of the slider when it is a date.
        /// </summary>
        public DateTime SliderDateEnd
        {
            get { return ParametersHelper.GetDateTimeParam("FacetSliderDateEnd"); }
        }

        /// <summary>
        /// Gets a value indicating whether or not the slider range
        /// is automatically based on the data available in the index.
        /// </summary>
        public bool SliderAutoGenerateRange
        {
            get { return ParametersHelper.GetBoolParam("FacetSliderAutoGenerateRange"); }
        }

        /// <summary>
        /// Gets a value indicating whether or not the slider
        /// is comparing dates instead of numbers.
        /// </summary>
        [Obsolete("Use the IsDateField property instead.")]
        public bool SliderIsDate
        {
            get { return IsDateField; }
        }

        /// <summary>
        /// Gets the date format to compare, if the slider works for
        /// dates.
        /// </summary>
        public string DateFormat
        {
            get
            {
                string format = ParametersHelper.GetStringParam("FacetSliderDateFormat");
                // An empty parameter falls back to "yyyy/MM/dd". That format is passed both to
                // Globalize in the caption and to the client as dateFormat.
                return string.IsNullOrEmpty(format) ? "yyyy/MM/dd" : format;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the values under the lower boundary
        /// or above the upper limit are excluded from the query results.
        /// </summary>
        public bool ExcludeOuterBounds
        {
            get { return ParametersHelper.GetBoolParam("FacetSliderExcludeOuterBounds"); }
        }

        /// <summary>
        /// Gets the number of steps of the slider.
        /// </summary>
        public int NumberOfSteps
        {
            get
            {
                return ParametersHelper.GetIntParam("FacetSliderNumberOfSteps");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this facet has a range slider.
        /// </summary>
        public bool CanSetMinimumValue
        {
            get { return ParametersHelper.GetBoolParam("FacetSliderRange"); }
        }

        /// <summary>
        /// Gets the unit sign for when item ranges are expressed with a single value instead of a minimum and a maximum 
        /// (when <see cref="CanSetMinimumValue"/> is false)
        /// </summary>
        public string DisplayAsValueUnitSign
        {
            get { return ParametersHelper.GetStringParam("FacetSliderUnitSign"); }
        }

        /// <summary>
        /// Gets the separator used when item ranges are expressed with minimum and a maximum
        /// (when <see cref="CanSetMinimumValue"/> is true) or as an actual value in percentage mode.
        /// </summary>
        public string Separator
        {
            get
            {
                string separator = ParametersHelper.GetStringParam("FacetSliderSeparator");
                return string.IsNullOrEmpty(separator) ? DEFAULT_SEPARATOR : separator;
            }
        }

        /// <summary>
        /// Gets a value indicating whether item ranges counts
        /// will be displayed as a percentage of the total amount of items matching the search query.
        /// </summary>
        public bool DisplayAsPercent
        {
            get { return ParametersHelper.GetBoolParam("FacetSliderDisplayAsPercent"); }
        }
        
        /// <summary>
        /// Gets a value indicating whether item ranges counts
        /// will be displayed as a graph.
        /// </summary>
        public bool DisplayGraph
        {
            get { return ParametersHelper.GetBoolParam("FacetSliderDisplayGraph"); }
        }

        /// <summary>
        /// Gets the amount of ranges for the display grach
        /// </summary>
        public int GraphSteps
        {
            get
            {
                var numericalSteps = ParametersHelper.GetIntParam("FacetSliderGraphSteps");
                // Zero, which also covers an unset value, falls back to DEFAULT_GRAPH_STEPS, that
                // is, 10 graph bars.
                return numericalSteps == 0 ? DEFAULT_GRAPH_STEPS : numericalSteps;
            }
        }

        /// <summary>
        /// Gets the animation duration of the graph.
        /// </summary>
        public int GraphAnimationDuration
        {
            get
            {
                return ParametersHelper.GetIntParam("FacetSliderAnimationDuration");
            }
        }

        /// <summary>
        /// Gets the caption below the slider that contains the range.
        /// </summary>
        public string ValueCaption
        {
            get { return ParametersHelper.GetStringParam("FacetSliderValueCaption"); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of the FacetSliderModel class.
        /// </summary>
        public FacetSliderModel()
        {
            // Nothing.
        }

        /// <summary>
        /// Initializes a new instance of the FacetSliderModel class.
        /// </summary>
        /// <param name="p_SliderModelConfiguration">The configuration.</param>
        public FacetSliderModel(FacetSliderModelConfiguration p_SliderModelConfiguration)
            : base(p_SliderModelConfiguration)
        {
            Precondition.NotNull(p_SliderModelConfiguration, () => p_SliderModelConfiguration);
            Precondition.NotNull(p_SliderModelConfiguration.InitializationOptionsWriter, () => p_SliderModelConfiguration.InitializationOptionsWriter);

            InitializationOptionsWriter = p_SliderModelConfiguration.InitializationOptionsWriter;
        }

        #endregion

        #region Public

        /// <summary>
        /// Gets the icon css for this component
        /// </summary>
        /// <returns>The IconCss</returns>
        public override string GetIconCss()
        {
            return GetIconCss(FACET_SLIDER_CSS_SELECTOR);
        }

        /// <summary>
        /// Returns the initialization options required to construct the Slider component.
        /// </summary>
        /// <returns>A String containing the initialization options as a serialized javascript object.</returns>
        public override string GetJavaScriptInitializationOptions()
        {
            return this.InitializationOptionsWriter.GetJavaScriptObject(this);
        }

        #endregion

        #region Protected

        /// <summary>
        /// Initializes the helpers.
        /// </summary>
        /// <param name="p_Rendering">
        /// The rendering.
        /// </param>
        protected override void InitializeHelpers(Framework.Renderings.IRendering p_Rendering)
        {
            base.InitializeHelpers(p_Rendering);

            // This replaces any writer injected through the configuration constructor. The writer
            // keeps the instance between calls, so each model gets its own writer.
            this.InitializationOptionsWriter = new FacetSliderModelOptionsWriter();
        }

        /// <summary>
        /// Validates the model.
        /// </summary>
        /// <returns>
        /// A new instance of <see cref="ErrorReport"/> containing all errors that occured during the process, or an empty one.
        /// </returns>
        public override ErrorReport ValidateModel()
        {
            ErrorReport errorReport = new ErrorReport();

            // Boundary checks run only once a field is set. The caption check always runs, so
            // several errors can be reported together.
            if (string.IsNullOrEmpty(Field))
            {
                errorReport.AddError(Labels["The field name must be set."]);
            }
            else if (!SliderAutoGenerateRange)
            {
                if (IsDateField)
                {
                    ValidateDateBoundaries(errorReport);
                }
                else
                {
                    ValidateNumericalBoundaries(errorReport);
                }
            }

            ValidateCaption(errorReport);

            return errorReport;
        }

        #endregion

        /// <summary>
        /// Validates the date boundaries.
        /// </summary>
        /// <param name="p_Report">The report.</param>
        private void ValidateDateBoundaries(ErrorReport p_Report)
        {
            // Both dates are checked for MinValue before being compared, so an empty date reports
            // "empty" rather than an ordering error.
            if (SliderDateStart == DateTime.MinValue || SliderDateEnd == DateTime.MinValue)
            {
                p_Report.AddError(Labels["Slider date is empty."]);
            }
            else if (SliderDateStart >= SliderDateEnd)
            {
                p_Report.AddError(Labels["Slider minimum must be lower than slider maximum."]);
            }
        }

        /// <summary>
        /// Validates the numerical boundaries.
        /// </summary>
        /// <param name="p_Report">The report.</param>
        private void ValidateNumericalBoundaries(ErrorReport p_Report)
        {
            // Equal bounds are rejected as well, for example start 5 and end 5.
            if (SliderStart >= SliderEnd)
            {
                p_Report.AddError(Labels["Slider minimum must be lower than slider maximum."]);
            }
        }

        /// <summary>
        /// Validates the caption.
        /// </summary>
        /// <param name="p_Report">The report.</param>
        private void ValidateCaption(ErrorReport p_Report)
        {
            // The regex matches any brace that is not part of {0} or {1}. For example, "{0}-{1}"
            // passes, while "{2}" or a lone "}" fails, because either would break the
            // string.Format call in the options writer.
            if (Regex.IsMatch(ValueCaption, REGEX_CAPTION_VALIDATION))
            {
                p_Report.AddError(Labels["Slider caption is not valid."]);
            }
        }
    }
}
