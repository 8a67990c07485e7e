using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.UI.Mvc.Models.Writers;
using System;
using System.Collections.Generic;

namespace Aldevel.UI.Mvc.Models
{
    /// <summary>
    /// This class writes the FacetRangeModel's parameters to Aldevel.Resource.Models.js's initializationOptions.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FacetRangeModelOptionsWriter : BaseJavaScriptWriter<IFacetRangeModel>
    {
        private readonly Aldevel.Framework.Utils.ISitecoreContext m_SitecoreContext;

        private string m_DateFormat;

        /// <summary>
        /// Creates an instance of <see cref="FacetRangeModelOptionsWriter"/>.
        /// </summary>
        /// <param name="p_SitecoreContext">The Sitecore context. Cannot be <c>null</c>.</param>
        public FacetRangeModelOptionsWriter(Aldevel.Framework.Utils.ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            m_SitecoreContext = p_SitecoreContext;
        }

        /// <summary>
        /// Converts data to CSharp.
        /// </summary>
        /// <param name="p_Instance">The FacetRangeModel instance.</param>
        /// <returns>Returns a JavaScript object.</returns>
        protected override object GetObjectToSerialize(IFacetRangeModel p_Instance)
        {
            // DateFormat is kept in a field so the custom date range and the NoDateRange fallback
            // both use the same value.
            m_DateFormat = p_Instance.DateFormat;

            var finalObject = new Dictionary<string, object>();

            IDictionary<string, object> sliderProperties = new Dictionary<string, object>();

            var facetRangeWriter = new FacetRangeWriter(this.m_SitecoreContext);
            sliderProperties.Add("preservePosition", p_Instance.PreservePosition);

            // "NoDateRange" and "NoRange" are sentinel values that mean no custom range, not item
            // paths or IDs.
            if (!string.IsNullOrEmpty(p_Instance.CustomRanges)
                && !string.Equals(p_Instance.CustomRanges, "NoDateRange")
                && !string.Equals(p_Instance.CustomRanges, "NoRange"))
            {
                if (!p_Instance.IsDateField)
                {
                    // For numeric fields, CustomRanges is treated as an item reference in the
                    // current database; the range is added only when IsFacetRangeSet accepts the
                    // item.
                    var facetRangeItem = this.m_SitecoreContext.GetCurrentDatabase().GetItem(p_Instance.CustomRanges);
                    if (facetRangeWriter.IsFacetRangeSet(facetRangeItem))
                    {
                        var customRangeSliderProperties = facetRangeWriter.AddCustomRange(facetRangeItem, false);
                        facetRangeWriter.Merge(ref sliderProperties, customRangeSliderProperties);
                    }
                }
                else
                {
                    var customDateRangeSliderProperties = facetRangeWriter.AddCustomDateRange(p_Instance, this.m_DateFormat);
                    facetRangeWriter.Merge(ref sliderProperties, customDateRangeSliderProperties);
                }
            }
            else if (string.Equals(p_Instance.CustomRanges, "NoDateRange")
                && p_Instance.IsDateField)
            {
                // Fix issue with legacy range type (NoDateRange) and valueCaption not showing up
                // because valueCaption is usually a custom date and is included in custom range configuration.
                sliderProperties.Add("valueCaption", this.m_DateFormat);
            }

            finalObject.Add(p_Instance.Id, sliderProperties);

            return finalObject;
        }
    }
}
