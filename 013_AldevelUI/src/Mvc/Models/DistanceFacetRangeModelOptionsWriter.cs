/*
 * Builds the object serialized as a distance range model's initialization options. It is a
 * dictionary with one entry, keyed by the model's Id, that holds "preservePosition" and, when a
 * valid custom ranges item is found, the entries FacetRangeWriter produces for it. Example: Id
 * "myFacet", PreservePosition true and no CustomRanges map "myFacet" to a dictionary holding only
 * preservePosition = true.
 */
#region

using System.Collections.Generic;
using Aldevel.Framework.Utils;
using Aldevel.UI.Mvc.Models.Writers;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using System;

#endregion

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DistanceFacetRangeModelOptionsWriter : BaseJavaScriptWriter<IDistanceFacetRangeModel>
    {
        #region Fields

        private readonly ISitecoreContext m_SitecoreContext;

        #endregion Fields

        #region Constructors

        public DistanceFacetRangeModelOptionsWriter(ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            m_SitecoreContext = p_SitecoreContext;
        }

        #endregion Constructors

        protected override object GetObjectToSerialize(IDistanceFacetRangeModel p_Instance)
        {
            var distanceRangeModelOptions = new Dictionary<string, object>();
            IDictionary<string, object> rangeParameters = new Dictionary<string, object>();
            var facetRangeWriter = new FacetRangeWriter(m_SitecoreContext);
            rangeParameters.Add("preservePosition", p_Instance.PreservePosition);
            if (!string.IsNullOrEmpty(p_Instance.CustomRanges))
            {
                // CustomRanges names an item that is looked up in the current database, and the
                // lookup happens only when the parameter is non-empty.
                IItem customRangesItem = m_SitecoreContext.GetCurrentDatabase().GetItem(p_Instance.CustomRanges);
                // An item the range writer does not accept as a range set is ignored, which leaves
                // only preservePosition.
                if (facetRangeWriter.IsFacetRangeSet(customRangesItem))
                {
                    IDictionary<string, object> customRange = facetRangeWriter.AddCustomRange(customRangesItem, false);
                    // Merge takes rangeParameters by ref, so it may replace the dictionary
                    // instance rather than only add to it.
                    facetRangeWriter.Merge(ref rangeParameters, customRange);
                }
            }
            distanceRangeModelOptions.Add(p_Instance.Id, rangeParameters);
            return distanceRangeModelOptions;
        }
    }
}
