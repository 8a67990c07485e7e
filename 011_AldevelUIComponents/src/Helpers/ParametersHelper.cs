using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.UI.Core.Exceptions;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.Parameters;
using Aldevel.UI.Core.State;

using Sitecore;

namespace Aldevel.UI.Components.Helpers
{
	/// <summary>
	/// Helper used to access parameter values.
	/// </summary>
	[Obsolete("ParametersHelper was part of the transition from the legacy UI to the new Aldevel for Sitecore Hive Framework and is not used anymore.")]
    public class ParametersHelper : IParametersHelper
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IFieldHelper m_FieldHelper;
        private readonly IImageParameterSerializer m_ImageParameterSerializer;

        private readonly IRendering m_Rendering;
        private readonly IWebUtil m_WebUtil;

        public IRenderingParameters RawParameters { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParametersHelper"/> class.
        /// </summary>
        /// <param name="p_RenderingParameters">The sitecore rendering.</param>
        /// <param name="p_FieldHelper">The field helper.</param>
        /// <param name="p_ImageParameterSerializer"></param>
        /// <param name="p_WebUtil">The web helper.</param>
        public ParametersHelper(IRenderingParameters p_RenderingParameters, IFieldHelper p_FieldHelper,
                                IImageParameterSerializer p_ImageParameterSerializer, IWebUtil p_WebUtil)
        {
            Precondition.NotNull(p_RenderingParameters, () => p_RenderingParameters);
            Precondition.NotNull(p_FieldHelper, () => p_FieldHelper);
            Precondition.NotNull(p_ImageParameterSerializer, () => p_ImageParameterSerializer);
            Precondition.NotNull(p_WebUtil, () => p_WebUtil);

            this.RawParameters = p_RenderingParameters;
            this.m_FieldHelper = p_FieldHelper;
            this.m_ImageParameterSerializer = p_ImageParameterSerializer;
            this.m_WebUtil = p_WebUtil;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ParametersHelper"/> class.
        /// </summary>
        /// <param name="p_Rendering">The sitecore rendering.</param>
        /// <param name="p_FieldHelper">The field helper.</param>
        /// <param name="p_ImageParameterSerializer"></param>
        /// <param name="p_WebUtil">The web helper.</param>
        public ParametersHelper(IRendering p_Rendering, IFieldHelper p_FieldHelper,
                                IImageParameterSerializer p_ImageParameterSerializer, IWebUtil p_WebUtil)
        {
            Precondition.NotNull(p_Rendering, () => p_Rendering);
            Precondition.NotNull(p_FieldHelper, () => p_FieldHelper);
            Precondition.NotNull(p_ImageParameterSerializer, () => p_ImageParameterSerializer);
            Precondition.NotNull(p_WebUtil, () => p_WebUtil);

            this.m_Rendering = p_Rendering;
            this.m_FieldHelper = p_FieldHelper;
            this.m_ImageParameterSerializer = p_ImageParameterSerializer;
            this.m_WebUtil = p_WebUtil;

            IDictionary<string, string> parameters;

            if (this.m_Rendering.Parameters == null)
            {
                parameters = new Dictionary<string, string>();
            }
            else
            {
                parameters = this.m_Rendering.Parameters.ToDictionary();
            }


            // Merge sitecore additional parameters with page parameters
            parameters = this.MergeAdditionalParameters(parameters);

            // Merge rendering item fields with rendering parameters
            parameters = this.MergeDataSourceFieldsWithRenderingParameters(parameters);

            this.RawParameters = new DictionaryParametersWrapper(parameters);
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="bool"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public bool GetBoolParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            return this.GetParam(p_ParameterName, param => param == "1");
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="bool"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public string GetBoolParamAsString(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            return GetBoolParam(p_ParameterName) ? "true" : "false";
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="DateTime"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public DateTime GetDateTimeParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            return this.GetParam(p_ParameterName, param => DateUtil.IsoDateToDateTime(param));
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="IEnumerable{String}"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public IEnumerable<string> GetEnumerableParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            return this.GetParam(p_ParameterName, param => param.Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="Enum"/>.
        /// </summary>
        /// <typeparam name="T">The generic type must be an Enum.</typeparam>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public T GetEnumParam<T>(string p_ParameterName) where T : struct
        {
            Precondition.IsTrue(typeof(T).IsEnum, "The generic type must be an enum.");

            return this.GetParam(p_ParameterName, param => (T) Enum.Parse(typeof(T), param, true));
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="string"/>. This method converts the item ID to the appropriate Aldevel field name if 
        /// the item is a facet.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public string GetFacetItemParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            return this.GetItemFieldNameParam(p_ParameterName, item => item.GetFieldValue("Parameters"));
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="string"/>. This method converts the item ID to the appropriate Aldevel field name 
        /// if the item represents a field.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public string GetFieldParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            return this.GetItemFieldNameParam(p_ParameterName, item => item.Name);
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="ImageParameter"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public IImageParameter GetImageParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);
            return this.GetParam(p_ParameterName, param => string.IsNullOrEmpty(param) ? null : this.m_ImageParameterSerializer.DeserializeFromXmlString(param));

        }

        /// <summary>
        /// Gets a parameter value of type <see cref="int"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public int GetIntParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            return this.GetParam(p_ParameterName, param =>
            {
                int.TryParse(param, out var value);
                return value;
            });
        }

        /// <summary>
        /// Gets a parameter value of type collection of <see cref="IItem"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public IEnumerable<IItem> GetListItemsParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            return this.GetStringParam(p_ParameterName).Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries)
              .Where(itemId => !string.IsNullOrEmpty(itemId))
              .Select(itemId => this.m_Rendering.Item.Database.GetItem(itemId))
              .Where(item => item != null);
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="IDictionary{String,String}"/> that contains the keys and
        /// values of a list value.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public IDictionary<string, string> GetListNamesValuesParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            string nameValuesString = this.GetStringParam(p_ParameterName);

            if (string.IsNullOrEmpty(nameValuesString))
            {
                return new Dictionary<string, string>();
            }

            return this.m_WebUtil.ParseUrlParameters(nameValuesString);
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="string"/>. This method converts the Value from the item ID.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public string GetListValueParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            string itemId = this.GetStringParam(p_ParameterName);

            return this.GetItemFieldValue(itemId, item => item.GetFieldValue("Value"));
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="Enum"/>.
        /// </summary>
        /// <typeparam name="T">The generic type must be an Enum.</typeparam>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <param name="p_DefaultValue">The default value to return if the parameter is null or empty.</param>
        /// <returns>The parameter value.</returns>
        public T GetListValueParamAsEnum<T>(string p_ParameterName, T p_DefaultValue) where T : struct
        {
            Precondition.IsTrue(typeof(T).IsEnum, "The generic type must be an enum.");
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            string itemValue = this.GetListValueParam(p_ParameterName);

            T pEnum;
            if (!Enum.TryParse(itemValue, true, out pEnum))
            {
                pEnum = p_DefaultValue;
            }
            return pEnum;
        }

        /// <summary>
        /// Gets a parameter value of type collection of <see cref="string"/>. This method converts the Value
        /// from the item ID.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public IEnumerable<string> GetListValuesParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            return
                this.GetStringParam(p_ParameterName)
                  .Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries)
                  .Select(itemId => this.GetItemFieldValue(itemId, item => item.GetFieldValue("Value")))
                  .Where(itemValue => !string.IsNullOrWhiteSpace(itemValue));
        }

        /// <summary>
        /// Gets a parameter value of type <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">Object type to retrieve.</typeparam>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public T GetObjectParam<T>(string p_ParameterName) where T : class, new()
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            return this.GetParam(p_ParameterName, param =>
            {
                var serializer = new StateSerializer();
                var deserializedValue = serializer.DeserializeFromXmlString<T>(param);
                if (deserializedValue == null)
                {
                    deserializedValue = new T();
                }
                return deserializedValue;
            });
        }

        /// <summary>
        /// Gets a parameter value or default value.
        /// </summary>
        /// <typeparam name="T">The type of the returned parameter.</typeparam>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <param name="p_ConvertMethod">Method used to convert the string value.</param>
        /// <param name="p_DefaultValue">The default value to return if the parameter is null or empty.</param>
        /// <returns>The parameter value or default value if parameter value is empty or wrong value type.</returns>
        /// <exception cref="MissingParameterException">when the parameter key was not found in the parameters.</exception>
        public T GetParam<T>(string p_ParameterName, Func<string, T> p_ConvertMethod, T p_DefaultValue = default(T))
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);
            Precondition.NotNull(p_ConvertMethod, () => p_ConvertMethod);

            T parameterValue = p_DefaultValue;

            try
            {
                // It is important to use the RawParameters.Contains method.
                string paramValue = null;
                if (this.RawParameters.Contains(p_ParameterName))
                {
                    paramValue = this.RawParameters[p_ParameterName];
                }

	            parameterValue = p_ConvertMethod(paramValue ?? "");
            }
            catch (Exception ex)
            {
                if (!this.RawParameters.Contains(p_ParameterName))
                {
                    string errorMessage = string.Format("The specified parameter name \"{0}\" is missing. " +
                                                        "Please make sure the parameter exist in the rendering parameters template, the additional parameters or the data source item.", p_ParameterName);
                    s_Logger.Error(errorMessage);
                    throw new MissingParameterException(p_ParameterName, ex);
                }

                string warningMessage = string.Format("An error occured while converting value \"{0}\" to type \"{1}\". " +
                                                      "Default value \"{2}\" will be returned instead.", this.RawParameters[p_ParameterName], typeof(T).FullName, p_DefaultValue);
                s_Logger.Warn(warningMessage);
            }

            return parameterValue;
        }

        /// <summary>
        /// Gets a parameter value of type <see cref="string"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        public string GetStringParam(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

            return this.GetParam(p_ParameterName, param => param);
        }

        /// <summary>
        /// Determines if a parameter exists.
        /// </summary>
        /// <param name="p_ParameterName">Name of the queried parameter.</param>
        /// <returns>True if the parameter exists; otherwise false.</returns>
        public bool HasParameter(string p_ParameterName)
        {
            Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);
            return this.RawParameters.Contains(p_ParameterName);
        }

        private void ApplyFieldValues(IDictionary<string, string> p_Parameters, IEnumerable<IItemField> p_Fields)
        {
            foreach (IItemField field in p_Fields)
            {
                if (!field.Name.StartsWith("__")) // Avoid sitecore system fields
                {
                    p_Parameters[field.Name] = field.Value;
                }
            }
        }

        private string GetItemFieldNameParam(string p_ParameterName, Func<IItem, string> p_GetItemFieldNameMethod)
        {
            Precondition.NotNull(this.m_Rendering, () => this.m_Rendering);
            string sParameterValue = this.GetStringParam(p_ParameterName);

            if (!string.IsNullOrEmpty(sParameterValue))
            {
                // If the value starts with a @, its not an item ID, so we leave it as is.
                if (!sParameterValue.StartsWith('@'.ToString()))
                {
                    string itemFacetName = this.GetItemFieldValue(sParameterValue, p_GetItemFieldNameMethod);

                    if (!string.IsNullOrEmpty(itemFacetName))
                    {
                        sParameterValue = itemFacetName;
                    }
                    Sitecore.ContentSearch.IIndexable renderingItemIndexable = this.m_Rendering.Item.ToIndexable();
                    sParameterValue = this.m_FieldHelper.ToAldevelFieldName(renderingItemIndexable, sParameterValue, true);
                }
            }

            return sParameterValue;
        }

        private string GetItemFieldValue(string p_ItemId, Func<IItem, string> p_GetItemFieldValueMethod)
        {
            string itemFieldValue = p_ItemId;

            if (!string.IsNullOrEmpty(p_ItemId))
            {
                IItem item = this.m_Rendering.Item.Database.GetItem(p_ItemId);

                if (item != null)
                {
                    itemFieldValue = p_GetItemFieldValueMethod(item);
                }
                else
                {
                    s_Logger.Warn("The item with ID '{0}' could not be found. The item ID will be returned instead of the list value.", p_ItemId);
                }
            }

            return itemFieldValue;
        }

        /// <summary>
        /// Gets the additional URL parameters defined in the rendering and merges them with the current parameter list.
        /// </summary>
        /// <returns>The merged parameters list.</returns>
        private IDictionary<string, string> MergeAdditionalParameters(IDictionary<string, string> p_Parameters)
        {
            var mergedParameters = new Dictionary<string, string>();

            // Merge additional URL parameters with renderings parameters
            string additionalParameters;
            if (this.m_Rendering.Parameters != null && this.m_Rendering.Parameters.ToDictionary().TryGetValue("Additional Parameters", out additionalParameters))
            {
                IDictionary<string, string> additionalUrlParameters = this.m_WebUtil.ParseUrlParameters(additionalParameters);

                foreach (var additionalParameter in additionalUrlParameters)
                {
                    mergedParameters[additionalParameter.Key] = additionalParameter.Value;
                }
            }

            p_Parameters.ForEach(item =>
            {
                mergedParameters[item.Key] = item.Value;
            });

            return mergedParameters;
        }

        /// <summary>
        /// Merges the data source item fields with the rendering parameters.
        /// </summary>
        /// <returns>Rendering parameters merged with the data source item fields.</returns>
        private IDictionary<string, string> MergeDataSourceFieldsWithRenderingParameters(IDictionary<string, string> p_Parameters)
        {
            IDictionary<string, string> mergedParameters = new Dictionary<string, string>(p_Parameters);

            if (this.m_Rendering.DataSourceItem != null)
            {
                this.ApplyFieldValues(mergedParameters, this.m_Rendering.DataSourceItem.GetItemFields());
            }

            return mergedParameters;
        }
    }
}
