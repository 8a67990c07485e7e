using System;
using System.Collections.Generic;

using Aldevel.Framework.Items;
using Aldevel.Framework.Renderings;
using Aldevel.UI.Core.Parameters;

namespace Aldevel.UI.Components.Helpers
{
    /// <summary>
	/// Defines a helper that simplifies access to rendering parameters.
	/// </summary>
	[Obsolete("IParametersHelper was part of the transition from the legacy UI to the new Aldevel for Sitecore Hive Framework and is not used anymore.")]
    public interface IParametersHelper
    {
        /// <summary>
        /// Gets the raw parameters provided by sitecore.
        /// </summary>
        IRenderingParameters RawParameters { get; }

        /// <summary>
        /// Gets a parameter value of type <see cref="bool"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        bool GetBoolParam(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type <see cref="bool"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        string GetBoolParamAsString(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type <see cref="DateTime"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        DateTime GetDateTimeParam(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type <see cref="IEnumerable{String}"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        IEnumerable<string> GetEnumerableParam(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type <see cref="Enum"/>.
        /// </summary>
        /// <typeparam name="T">The generic type must be an Enum.</typeparam>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        T GetEnumParam<T>(string p_ParameterName) where T : struct;

        /// <summary>
        /// Gets a parameter value of type <see cref="string"/>. This method converts the item ID to the appropriate Aldevel field name if 
        /// the item is a facet.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        string GetFacetItemParam(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type <see cref="string"/>. This method converts the item ID to the appropriate Aldevel field name if the item represents a field.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        string GetFieldParam(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type <see cref="ImageParameter"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        IImageParameter GetImageParam(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type <see cref="int"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        int GetIntParam(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type collection of <see cref="IItem"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        IEnumerable<IItem> GetListItemsParam(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type <see cref="IDictionary{String,String}"/> that contains the keys and
        /// values of a list value.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        IDictionary<string, string> GetListNamesValuesParam(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type <see cref="string"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        string GetListValueParam(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type <see cref="Enum"/>.
        /// </summary>
        /// <typeparam name="T">The generic type must be an Enum.</typeparam>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <param name="p_DefaultValue">The default value to return if the parameter is null or empty.</param>
        /// <returns>The parameter value.</returns>
        T GetListValueParamAsEnum<T>(string p_ParameterName, T p_DefaultValue) where T : struct;

        /// <summary>
        /// Gets a parameter value of type collection of <see cref="string"/>. This method converts the Value from the item ID.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        IEnumerable<string> GetListValuesParam(string p_ParameterName);

        /// <summary>
        /// Gets a parameter value of type <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">Object type to retrieve.</typeparam>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        T GetObjectParam<T>(string p_ParameterName) where T : class, new();

        /// <summary>
        /// Gets a parameter value or default value.
        /// </summary>
        /// <typeparam name="T">The type of the returned parameter.</typeparam>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <param name="p_ConvertMethod">Method used to convert the string value.</param>
        /// <param name="p_DefaultValue">The default value to return if the parameter is null or empty.</param>
        /// <returns>The parameter value or default value if parameter value is empty or wrong value type.</returns>
        /// <exception cref="Aldevel.UI.Core.Exceptions.MissingParameterException">when the parameter key was not found in the parameters.</exception>
        T GetParam<T>(string p_ParameterName, Func<string, T> p_ConvertMethod, T p_DefaultValue = default(T));

        /// <summary>
        /// Gets a parameter value of type <see cref="string"/>.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>The parameter value.</returns>
        string GetStringParam(string p_ParameterName);

        /// <summary>
        /// Determines if a parameter exists.
        /// </summary>
        /// <param name="p_ParameterName">Name of the parameter.</param>
        /// <returns>True if the parameter exists; otherwise false.</returns>
        bool HasParameter(string p_ParameterName);
    }
}
