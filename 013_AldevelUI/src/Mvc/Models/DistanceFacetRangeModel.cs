/*
 * Distance facet shown as fixed ranges, with optional custom ranges read from the
 * "FacetCustomRanges" parameter. Its initialization options come from a writer that the
 * configuration supplies, or that InitializeHelpers builds on the Sitecore context. They are
 * produced by handing the model itself to that writer. Validation adds a custom range check after
 * the distance field check.
 */
#region

using Aldevel.Framework.Renderings;
using Aldevel.Framework.Items;
using Aldevel.Framework.CNL;
using Aldevel.UI.Mvc.Models.ModelValidators;
using Aldevel.UI.Mvc.Models.Writers;
using System;

#endregion

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DistanceFacetRangeModel : DistanceFacetModel, IDistanceFacetRangeModel
    {
        #region Fields

        private const string FACET_RANGE_CSS_SELECTOR = ".AldevelFacetRange";

        #endregion Fields

        #region Properties
        protected IJavaScriptWriter<IDistanceFacetRangeModel> InitializationOptionsWriter { get; set; }

        public string CustomRanges { get { return ParametersHelper.GetStringParam("FacetCustomRanges"); } }

        #endregion

        #region Constructors

        public DistanceFacetRangeModel()
        {
        }

        public DistanceFacetRangeModel(DistanceFacetRangeModelConfiguration p_DistanceFacetRangeModelConfiguration)
            : base(p_DistanceFacetRangeModelConfiguration)
        {
            Precondition.NotNull(p_DistanceFacetRangeModelConfiguration, () => p_DistanceFacetRangeModelConfiguration);
            // GetJavaScriptInitializationOptions calls the writer without a null check, so this
            // constructor requires one up front.
            Precondition.NotNull(p_DistanceFacetRangeModelConfiguration.InitializationOptionsWriter, () => p_DistanceFacetRangeModelConfiguration.InitializationOptionsWriter);

            InitializationOptionsWriter = p_DistanceFacetRangeModelConfiguration.InitializationOptionsWriter;
        }

        #endregion

        public string GetJavaScriptInitializationOptions()
        {
            // The writer reads Id, PreservePosition and CustomRanges back from this model.
            return InitializationOptionsWriter.GetJavaScriptObject(this);
        }

        protected override void OnValidateModel(ErrorReport p_ErrorReport)
        {
            base.OnValidateModel(p_ErrorReport);

            var facetRangeModelValidator = new FacetRangeModelValidator(p_ErrorReport, Labels);
            // Runs after base validation, so one report holds both the field name error and any
            // custom range errors.
            facetRangeModelValidator.ValidateCustomRanges(CustomRanges, BoundRendering, false, false);
        }

        protected override void InitializeHelpers(IRendering p_Rendering)
        {
            base.InitializeHelpers(p_Rendering);
            // Runs after the base helpers are initialized and replaces any writer set earlier with
            // one built on SitecoreContext.
            InitializationOptionsWriter = new DistanceFacetRangeModelOptionsWriter(SitecoreContext);
        }
    }
}
