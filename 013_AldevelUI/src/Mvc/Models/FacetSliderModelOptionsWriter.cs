using Aldevel.Framework;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using System;
using System.Collections.Generic;
using System.Web;

namespace Aldevel.UI.Mvc.Models
{
    /// <summary>
    /// This class writes the FacetSliderModel's parameters to Aldevel.Resource.Models.js's initializationOptions.
    /// JavaScriptWriterResource holds CSharp values that will be written to a javaScriptObject, cast to a JavaScript object.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FacetSliderModelOptionsWriter : BaseJavaScriptWriter<IFacetSliderModel>
    {
        #region Variables

        /// <summary>
        /// Holds an instance of the FacetSliderModel.
        /// </summary>
        private IFacetSliderModel m_Instance;

        #endregion

        #region Methods

        #region Protected Methods

        /// <summary>
        /// Gets the object to serialize into initializationOptions.
        /// </summary>
        /// <param name="p_Instance">The instance.</param>
        /// <returns>A JavaScriptWriterResource holds CSharp values that will be written to a javaScriptObject, cast to a JavaScript object.</returns>
        protected override object GetObjectToSerialize(IFacetSliderModel p_Instance)
        {
            // The instance is stored in a field because the private helpers below read it. This
            // makes a single writer stateful between a call to this method and
            // OnAfterObjectIsSerialized.
            Precondition.NotNull(p_Instance, () => p_Instance);
            m_Instance = p_Instance;

            // Collapse and settings are always false for sliders, whatever the editor chooses.
            IDictionary<string, object> objectToSerialize = new Dictionary<string, object>
            {
                { "title", m_Instance.Title },
                { "field", m_Instance.Field },
                { "dateField", m_Instance.IsDateField },
                { "id", m_Instance.Id },
                { "enableCollapse", false },
                { "enableSettings", false },
                { "includeInBreadcrumb", m_Instance.IncludeInBreadcrumb },
                { "injectionDepth", m_Instance.InjectionDepth }
            };
            
            // Slider properties are merged with Add, so a key that duplicates one of the base keys
            // above would throw ArgumentException.
            DictionaryExtensions.ForEach(GetSliderProperties(), objectToSerialize.Add);

            // The options are wrapped under the component Id so that the script can address them
            // as this['Id'].
            var finalObject = new Dictionary<string, object>
                              {
                                  {m_Instance.Id, objectToSerialize}
                              };

            return finalObject;
        }

        /// <summary>
        /// Called when GetObjectToSerialize ran successfully.
        /// </summary>
        /// <param name="p_Instance">The instance.</param>
        /// <returns>The serialized object.</returns>
        protected override string OnAfterObjectIsSerialized(IFacetSliderModel p_Instance)
        {
            var valueCaption = "";
            // A blank caption produces no valueCaption statement at all, and only the
            // queryOverride line is emitted.
            if (!string.IsNullOrWhiteSpace(p_Instance.ValueCaption))
            {
                valueCaption = GetValueCaption();
            }

            var finalResult = AddFilterExpression(p_Instance, valueCaption);
            return finalResult;
        }

        #endregion
        
        #region Private Methods

        /// <summary>
        /// Adds the queryOverride giving javascript code.
        /// </summary>
        /// <param name="p_Instance">The Slider Instance.</param>
        /// <param name="p_Json">The current json serialization.</param>
        /// <returns>The concatened initializationOptions with the condition to modify query overrides.</returns>
        private string AddFilterExpression(IFacetSliderModel p_Instance, string p_Json)
        {
            var finalResult = p_Json;

            if(!string.IsNullOrEmpty(finalResult))
            {
                // Without a caption the result starts directly with the queryOverride assignment
                // and has no leading ";".
                finalResult += ";"; // Only add this separator if there is a need for it.
            }
            
            // The Id is inserted into JavaScript without escaping, so a quote in it would break
            // the generated script.
            finalResult += string.Format("this['{0}'].queryOverride=AldevelForSitecore.componentsOptions.filterExpression", p_Instance.Id);

            return finalResult;
        }

        /// <summary>
        /// Represents monthly quarterly yearly binding.
        /// </summary>
        /// <returns>JavaScript with valueCaption concatened.</returns>
        private string GetValueCaption()
        {
            //This is the template of throttle made to Globalize. We want to set it according to valueCaption if not empty.
            var formatTemplate = "function(values){{return[\"" + HttpUtility.JavaScriptStringEncode(m_Instance.ValueCaption) + "\"]}}";

            // Concatened valueCaption after the javascript object in initializationOptions.
            var finalFormat = string.Format(formatTemplate, "\" + values[0] + \"", "\" + values[1] + \"");

            // Concatened valueCaption after the javascript object in initializationOptions for dates.
            // To format dates, we need to use Globalize, because it is directly written in Javascript.
            if (m_Instance.IsDateField)
            {
                // The same template is reused for dates, and each placeholder is replaced by a
                // Globalize.format call that uses DateFormat.
                finalFormat = string.Format(formatTemplate,
                    "\" + Globalize.format(new Date(values[0]), \"" + HttpUtility.JavaScriptStringEncode(m_Instance.DateFormat) + "\") + \"",
                    "\" + Globalize.format(new Date(values[1]), \"" + HttpUtility.JavaScriptStringEncode(m_Instance.DateFormat) + "\") + \"");
            }

            return "this[\"" + m_Instance.Id + "\"].valueCaption =" + finalFormat;
        }

        /// <summary>
        /// Gets the slider properties.
        /// </summary>
        /// <returns>Dictionary of key-value pair for slider properties.</returns>
        private IDictionary<string, object> GetSliderProperties()
        {
            IDictionary<string, object> sliderProperties = new Dictionary<string, object>();

            if (m_Instance.IsDateField)
            {
                if (!m_Instance.SliderAutoGenerateRange)
                {
                    sliderProperties.Add("start", FormatDate(m_Instance.SliderDateStart));
                    sliderProperties.Add("end", FormatDate(m_Instance.SliderDateEnd));
                }
                sliderProperties.Add("dateFormat", m_Instance.DateFormat);
            }
            else
            {
                if (!m_Instance.SliderAutoGenerateRange)
                {
                    sliderProperties.Add("start", m_Instance.SliderStart);
                    sliderProperties.Add("end", m_Instance.SliderEnd);
                }
            }

            sliderProperties.Add("rangeSlider", m_Instance.CanSetMinimumValue);
            // Zero means "not set", so no steps key is sent and the client default applies.
            if (m_Instance.NumberOfSteps != 0)
            {
              sliderProperties.Add("steps", m_Instance.NumberOfSteps);
            }
            sliderProperties.Add("excludeOuterBounds", m_Instance.ExcludeOuterBounds);

            // Exactly one of displayAsPercent or displayAsValue is always sent.
            if (m_Instance.DisplayAsPercent)
            {
                sliderProperties.Add("displayAsPercent", GetPercentageOptions());
            }
            else
            {
                sliderProperties.Add("displayAsValue", GetValueOptions());
            }

            if (m_Instance.DisplayGraph)
            {
                sliderProperties.Add("graph", GetGraphOptions());
            }

            return sliderProperties;
        }

        /// <summary>
        /// Gets the percentageOptions.
        /// </summary>
        /// <returns>The percentageOptions as an object.</returns>
        private object GetPercentageOptions()
        {
            var percentageOptions = new
            {
                separator = m_Instance.Separator
            };

            return percentageOptions;
        }

        /// <summary>
        /// Gets the valueOptions.
        /// </summary>
        /// <returns>The valueOptions as an object.</returns>
        private object GetValueOptions()
        {
            var valueOptions = new
            {
                unitSign = m_Instance.DisplayAsValueUnitSign,
                separator = m_Instance.Separator
            };

            return valueOptions;
        }

        /// <summary>
        /// Gets the graphOptions.
        /// </summary>
        /// <returns>The graphOptions as an object.</returns>
        private object GetGraphOptions()
        {
            var graphOptions = new
            {
                steps = m_Instance.GraphSteps,
                animationDuration = m_Instance.GraphAnimationDuration
            };

            return graphOptions;
        }

        #endregion

        #endregion
    }
}
