/*
 * Obsolete contract for reading typed values out of rendering parameters. RawParameters exposes
 * the underlying set and HasParameter tests presence. Each Get method converts one named parameter
 * into strings, booleans, numbers, dates, enums, items, images or objects.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Items;
using Aldevel.Framework.Renderings;
using Aldevel.UI.Parameters;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IParametersHelper
  {
    IRenderingParameters RawParameters { get; }

    bool HasParameter(string p_ParameterName);

    IEnumerable<string> GetEnumerableParam(string p_ParameterName);

    string GetStringParam(string p_ParameterName);

    bool GetBoolParam(string p_ParameterName);

    string GetBoolParamAsString(string p_ParameterName);

    int GetIntParam(string p_ParameterName);

    DateTime GetDateTimeParam(string p_ParameterName);

    string GetFieldParam(string p_ParameterName);

    string GetFacetItemParam(string p_ParameterName);

    string GetListValueParam(string p_ParameterName);

    IEnumerable<IItem> GetListItemsParam(string p_ParameterName);

    IEnumerable<string> GetListValuesParam(string p_ParameterName);

    IDictionary<string, string> GetListNamesValuesParam(string p_ParameterName);

    T GetEnumParam<T>(string p_ParameterName) where T : struct;

    /// <summary>
    /// T is constrained to a value type, and unlike GetEnumParam the caller passes a default value
    /// along with the name.
    /// </summary>
    T GetListValueParamAsEnum<T>(string p_ParameterName, T p_DefaultValue) where T : struct;

    IImageParameter GetImageParam(string p_ParameterName);

    /// <summary>
    /// The constraint requires T to be a reference type with a public parameterless constructor.
    /// </summary>
    T GetObjectParam<T>(string p_ParameterName) where T : class, new();

    /// <summary>
    /// Generic form: p_ConvertMethod turns the raw string into T, and p_DefaultValue becomes
    /// default(T) when the caller omits it.
    /// </summary>
    T GetParam<T>(string p_ParameterName, Func<string, T> p_ConvertMethod, T p_DefaultValue = default(T));
  }
}
