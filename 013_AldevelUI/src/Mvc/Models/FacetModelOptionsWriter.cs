/*
 * Writes the generic facet options that the slider, range and distance slider configurations pass
 * to their base. The options are nested in a dictionary keyed by the facet Id.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Log;
using Sitecore.StringExtensions;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FacetModelOptionsWriter : BaseJavaScriptWriter<IFacetModel>
    {
        #region Methods
        /// <overrides>JsonWriter</overrides>
        protected override object GetObjectToSerialize(IFacetModel p_Instance)
        {

            IDictionary<string, object> dictionary = new Dictionary<string, object>();
            // Omitted when empty. Otherwise split on commas with empty entries dropped, e.g.
            // "a,,b" gives ["a","b"].
            if (!p_Instance.AllowedValues.IsNullOrEmpty()) dictionary.Add("allowedValues", p_Instance.AllowedValues.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            dictionary.Add("enableSettingsFacetState", p_Instance.EnableSettingsFacetState);
            dictionary.Add("preservePosition", p_Instance.PreservePosition);
            dictionary.Add("facetSearchDelay", p_Instance.SearchDelay);
            dictionary.Add("facetSearchIgnoreAccents", p_Instance.IgnoreAccents); 
            // The valueCaption key is present only for a non-empty caption, so the client keeps
            // its own default otherwise.
            if (p_Instance.FacetValueCaption.IsNotNullOrEmpty())
            {
                dictionary.Add("valueCaption", p_Instance.FacetValueCaption);
            }

            var aldevelFacet = new Dictionary<string, object>();
            aldevelFacet.Add(p_Instance.Id, dictionary);

            return aldevelFacet;
        }

        #endregion
    }
}
