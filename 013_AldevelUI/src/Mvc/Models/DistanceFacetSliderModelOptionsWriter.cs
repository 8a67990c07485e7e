/*
 * Turns a distance facet slider model into an options object keyed by the facet's id, plus a
 * trailing JavaScript snippet. GetObjectToSerialize stores the model in m_Instance and builds the
 * nested dictionaries. OnAfterObjectIsSerialized then emits statements that patch the entry under
 * that same id, so the object key and the script's this[...] lookup must stay identical.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Sitecore.StringExtensions;

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DistanceFacetSliderModelOptionsWriter : BaseJavaScriptWriter<IDistanceFacetSliderModel>
    {
        #region Data

        /// <summary>
        /// Set only by GetObjectToSerialize; GetValueCaption reads it, so the script step relies on
        /// that call having stored the same model first.
        /// </summary>
        private IDistanceFacetSliderModel m_Instance;

        #endregion
        #region Methods
        /// <overrides>JsonWriter</overrides>
        protected override object GetObjectToSerialize(IDistanceFacetSliderModel p_Instance)
        {
            // Rejects a null model before it is stored in m_Instance.
            Precondition.NotNull(p_Instance, () => p_Instance);

            m_Instance = p_Instance;

            IDictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("title", m_Instance.Title);
            dictionary.Add("field", p_Instance.Field);
            dictionary.Add("id", m_Instance.Id); 
            dictionary.Add("enableCollapse", false);
            dictionary.Add("enableSettings", false);
            dictionary.Add("includeInBreadcrumb", m_Instance.IncludeInBreadcrumb);

            // Adds the slider keys into the same flat dictionary; they must not collide with the
            // keys above, or Add throws.
            GetSliderProperties().ForEach(dictionary.Add);

            var aldevelFacet = new Dictionary<string, object>();
            // Nesting under Id gives { id: { title, field, ... } }.
            aldevelFacet.Add(p_Instance.Id, dictionary);

            return aldevelFacet;
        }

        protected override string OnAfterObjectIsSerialized(IDistanceFacetSliderModel p_Instance)
        {
            string expression = "";
            if (!string.IsNullOrWhiteSpace(p_Instance.ValueCaption))
            {
                expression = GetValueCaption();
            }

            // The result is the query override alone, or caption and override joined by a
            // semicolon.
            return AddFilterExpression(p_Instance, expression);

        }

        private string AddFilterExpression(IDistanceFacetSliderModel p_Instance, string p_Json)
        {
            string json = p_Json;

            if (!String.IsNullOrEmpty(json))
            {
                json += ";";
            }
            json += String.Format("this['{0}'].queryOverride=AldevelForSitecore.componentsOptions.filterExpression", p_Instance.Id);
            return json;
        }

        private string GetValueCaption()
        {
            // The encoded caption is itself the format string, so {0} and {1} become string breaks
            // around values[0] and values[1]; "{0} to {1} km" yields return["" + values[0] + " to
            // " + values[1] + " km"].
            var replacementString = String.Format(@"function(values){{return[""" + System.Web.HttpUtility.JavaScriptStringEncode(m_Instance.ValueCaption) + @"""]}}", "\" + values[0] + \"", "\" + values[1] + \"");
            return "this[\"" + m_Instance.Id + "\"].valueCaption =" + replacementString;
        }

        private IDictionary<string, object> GetSliderProperties()
        {
            var properties = new Dictionary<string, object>();
            properties.Add("start", m_Instance.SliderStart);
            properties.Add("end", m_Instance.SliderEnd);
            properties.Add("rangeSlider", m_Instance.CanSetMinimumValue);
            // A step count of zero leaves "steps" out entirely.
            if (m_Instance.NumberOfSteps != 0) properties.Add("steps", m_Instance.NumberOfSteps);
            // Graph options are written only when DisplayGraph is set.
            if (m_Instance.DisplayGraph) properties.Add("graph", GetGraphOptions());
            properties.Add("displayAsValue", GetValueOptions());
            return properties;
        }

        private object GetValueOptions()
        {
            var options = new
            {
                name = "",
                separator = m_Instance.Separator
            };
            return options;
        }

        private object GetGraphOptions()
        {
            var options = new
            {
                resolution = m_Instance.GraphSteps,
                animationDuration = m_Instance.GraphAnimationDuration
            };
            return options;
        }

        #endregion
    }
}
