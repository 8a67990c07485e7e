using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.UI.CNL;
using Aldevel.UI.Exceptions;
using Aldevel.UI.Extensions;
using Aldevel.UI.Parameters;
using Aldevel.UI.State;
using JetBrains.Annotations;
using Sitecore;
using Sitecore.Collections;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Data.Items;
using Sitecore.Web;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ParametersHelper : IParametersHelper
  {
    #region Fields

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly IRendering m_Rendering;
    private readonly IFieldHelper m_FieldHelper;
    private readonly IImageParameterSerializer m_ImageParameterSerializer;
    private readonly IWebUtil m_WebUtil;

    #endregion

    #region Properties

    public IRenderingParameters RawParameters { get; private set; }

    #endregion

    #region Constructors

    public ParametersHelper([ItemNotNull] IRenderingParameters p_RenderingParameters) :
      this(p_RenderingParameters, new FieldHelper(), new ImageParameterSerializer(), new WebUtilWrapper())
    {
    }

    public ParametersHelper([ItemNotNull] IRendering p_Rendering)
      : this(p_Rendering, new FieldHelper())
    {
    }

    public ParametersHelper([ItemNotNull] IRendering p_Rendering, [ItemNotNull] IFieldHelper p_FieldHelper)
      : this(p_Rendering, p_FieldHelper, new ImageParameterSerializer())
    {
    }

    public ParametersHelper([ItemNotNull] IRendering p_Rendering, [ItemNotNull] IFieldHelper p_FieldHelper, [ItemNotNull] IImageParameterSerializer p_ImageParameterSerializer)
      : this(p_Rendering, p_FieldHelper, p_ImageParameterSerializer, new WebUtilWrapper())
    {
    }

    public ParametersHelper([ItemNotNull] IRenderingParameters p_RenderingParameters, [ItemNotNull] IFieldHelper p_FieldHelper, [ItemNotNull] IImageParameterSerializer p_ImageParameterSerializer, [ItemNotNull] IWebUtil p_WebUtil)
    {
      Precondition.NotNull(p_RenderingParameters, () => p_RenderingParameters);
      Precondition.NotNull(p_FieldHelper, () => p_FieldHelper);
      Precondition.NotNull(p_ImageParameterSerializer, () => p_ImageParameterSerializer);
      Precondition.NotNull(p_WebUtil, () => p_WebUtil);

      RawParameters = p_RenderingParameters;
      m_FieldHelper = p_FieldHelper;
      m_ImageParameterSerializer = p_ImageParameterSerializer;
      m_WebUtil = p_WebUtil;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ParametersHelper" /> class.
    /// </summary>
    /// <param name="p_Rendering">The rendering.</param>
    /// <param name="p_FieldHelper">The field helper.</param>
    /// <param name="p_ImageParameterSerializer">The image parameter serializer.</param>
    /// <param name="p_WebUtil">The web util.</param>
    /// <exception cref="System.ArgumentNullException">p_Rendering</exception>
    /// <what>Constructs a new ParametersHelper object</what>
    /// <before>
    ///   <paramref name="p_Rendering" /> != null,
    /// <paramref name="p_FieldHelper" /> != null,
    /// <paramref name="p_ImageParameterSerializer" /> != null,
    /// <paramref name="p_WebUtil" /> != null
    /// </before>
    /// <after>
    ///   <paramref name="p_Rendering" /> non-null,
    ///   <paramref name="p_FieldHelper" /> non-null,
    ///   <paramref name="p_ImageParameterSerializer" /> non-null,
    ///   <paramref name="p_WebUtil" /> non-null
    /// </after>
    public ParametersHelper([ItemNotNull] IRendering p_Rendering, [ItemNotNull] IFieldHelper p_FieldHelper, [ItemNotNull] IImageParameterSerializer p_ImageParameterSerializer, [ItemNotNull] IWebUtil p_WebUtil)
    {
      Precondition.NotNull(p_Rendering, () => p_Rendering);
      Precondition.NotNull(p_FieldHelper, () => p_FieldHelper);
      Precondition.NotNull(p_ImageParameterSerializer, () => p_ImageParameterSerializer);
      Precondition.NotNull(p_WebUtil, () => p_WebUtil);

      m_Rendering = p_Rendering;
      m_FieldHelper = p_FieldHelper;
      m_ImageParameterSerializer = p_ImageParameterSerializer;
      m_WebUtil = p_WebUtil;

      // Gets the values convert to dictionary to merge with "Additional Parameters" and DataSource fields
      var rawRenderingParameters = m_Rendering.Parameters == null
                                     ? new Dictionary<String, String>()
                                     : m_Rendering.Parameters.ToDictionary();
      // Additional Parameters are merged first, so on a duplicate key the rendering's own
      // parameter wins over a value parsed from the Additional Parameters string.
      rawRenderingParameters = MergeAdditionalParameters(rawRenderingParameters);
      // Data source fields are merged last and overwrite any same-named rendering or additional
      // parameter, so a linked item takes precedence over both.
      rawRenderingParameters = MergeDataSourceFieldsWithRenderingParameters(rawRenderingParameters);

      // Creates a raw rendering parameters wrapper
      RawParameters = new DictionaryParametersWrapper(rawRenderingParameters);
    }

    #endregion

    #region Methods

    public bool HasParameter([NotNullOrEmpty] String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      return RawParameters.Contains(p_ParameterName);
    }

    public IEnumerable<String> GetEnumerableParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      // Splits on CR and LF separately, so "a\r\nb" yields two entries; empty lines are dropped.
      // Null default means a failed lookup returns null, not an empty sequence.
      return GetParam(
        p_ParameterName,
        param => param.Split(new [] {"\r", "\n"}, StringSplitOptions.RemoveEmptyEntries),
        null);
    }

    public String GetStringParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      return GetParam(p_ParameterName, param => param);
    }

    public Boolean GetBoolParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      // Only the exact string "1" is true; "true", "True" or " 1" all read as false, as does a
      // missing parameter.
      return GetParam(p_ParameterName, param => param == "1", false);
    }

    public String GetBoolParamAsString(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      return GetBoolParam(p_ParameterName) ? "true" : "false";
    }

    public Int32 GetIntParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      int value;
      return GetParam(p_ParameterName, param =>
        {
          // On a failed parse TryParse sets value to 0, so an unparsable or empty value returns 0
          // without reaching the catch block or logging a warning.
          int.TryParse(param, out value);
          return value;
        }, 0);
    }

    public DateTime GetDateTimeParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      // An empty or missing value is passed to the ISO parser as an empty string; what comes back
      // then depends on that parser, not on this class.
      return GetParam(p_ParameterName, param => Sitecore.DateUtil.IsoDateToDateTime(param));
    }

    public string GetFieldParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      return this.GetItemFieldNameParam(p_ParameterName, item => item.Name);
    }

    public string GetFacetItemParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      return this.GetItemFieldNameParam(p_ParameterName, item => item.GetFieldValue("Parameters"));
    }

    public String GetListValueParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      var itemId = this.GetStringParam(p_ParameterName);

      return GetItemFieldValue(itemId, item => item.GetFieldValue("Value"));
    }

    public IEnumerable<IItem> GetListItemsParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      // A missing parameter yields an empty string here, so the result is an empty sequence; IDs
      // that match no item are silently skipped.
      return this.GetStringParam(p_ParameterName)
                 .Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries)
                 .Where(itemId => !string.IsNullOrEmpty(itemId))
                 .Select(itemId => this.m_Rendering.Item.Database.GetItem(itemId))
                 .Where(item => item != null);
    }

    public IEnumerable<String> GetListValuesParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      // Unlike GetListItemsParam, an ID with no matching item keeps the raw ID as its value (with
      // a warning); only blank values are removed.
      return this.GetStringParam(p_ParameterName)
                 .Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries)
                 .Select(itemId => this.GetItemFieldValue(itemId, item => item.GetFieldValue("Value")))
                 .Where(itemValue => !string.IsNullOrWhiteSpace(itemValue));
    }

    /// <summary>
    /// Gets the list of name-value pairs of a particular parameter.
    /// </summary>
    /// <param name="p_ParameterName">The parameter name.</param>
    /// <returns>The list of id-value pairs; empty when the list of name-value pairs of given parameter is empty.</returns>
    /// <exception cref="MissingParameterException">
    /// Thrown when <paramref name="p_ParameterName" /> is missing in the rendering parameters template, the additional parameters or the data
    /// source item.
    /// </exception>
    /// <what>Gets the list of name-value pairs of a particular parameter.</what>
    /// <before><paramref name="p_ParameterName" /> != string.Empty.</before>
    /// <after>Returns the list of name-value pairs of a particular parameter.</after>
    public IDictionary<String, String> GetListNamesValuesParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      // Gets the value of the given key.
      var paramValue = this.GetStringParam(p_ParameterName);

      // A missing parameter reads as empty here and returns an empty dictionary rather than
      // calling the URL parser.
      if (String.IsNullOrEmpty(paramValue))
      {
        return new Dictionary<String, String>();
      }

      return this.m_WebUtil.ParseUrlParameters(paramValue);
    }

    /// <summary>
    /// Returns an enum parameter.
    /// </summary>
    public T GetEnumParam<T>(String p_ParameterName)
      where T : struct
    {
      Precondition.IsTrue(typeof(T).IsEnum, "The generic type must be an enum.");

      // Case-insensitive parse. A missing or unknown value makes Enum.Parse throw; if the name is
      // absent this surfaces as MissingParameterException, otherwise default(T) is returned with a
      // warning.
      return this.GetParam(p_ParameterName, param => (T) Enum.Parse(typeof (T), param, true));
    }

    public T GetListValueParamAsEnum<T>(String p_ParameterName, T p_DefaultValue)
      where T : struct
    {
      Precondition.IsTrue(typeof(T).IsEnum, "The generic type must be an enum.");
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      T values;
      // The parameter holds a list item ID whose "Value" field is parsed; if no item is found the
      // raw ID is parsed instead, which normally fails and falls back to p_DefaultValue.
      if (!Enum.TryParse(this.GetListValueParam(p_ParameterName), true, out values))
      {
        values = p_DefaultValue;
      }

      return values;
    }

    /// <summary>
    /// Returns an image from the parameters serializer.
    /// </summary>
    public IImageParameter GetImageParam(String p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      return GetParam(p_ParameterName, param =>
        {
          // A missing or empty value returns null instead of passing an empty string to the
          // serializer.
          if (!string.IsNullOrEmpty(param))
          {
            return this.m_ImageParameterSerializer.DeserializeFromXmlString(param);
          }
          return null;
        });
    }

    /// <summary>
    /// Gets an object parameter deserialized from its XML value.
    /// </summary>
    public T GetObjectParam<T>([NotNullOrEmpty] String p_ParameterName)
      where T : class, new()
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      return GetParam(p_ParameterName, param =>
        {
          var deserializedValue = StateSerializer.DeserializeFromXmlString<T>(param);
          // A null deserialization result is replaced by a new instance, so callers get a non-null
          // object unless conversion throws.
          if (deserializedValue == null)
          {
            deserializedValue = new T();
          }
          return deserializedValue;
        });
    }

    /// <summary>
    /// Gets the specified parameter and convert it to the specified type.
    /// </summary>
    /// <param name="p_ParameterName">Name of the parameter.</param>
    /// <param name="p_ConvertMethod">The convert method.</param>
    /// <param name="p_DefaultValue">The default value.</param>
    /// <exception cref="System.ArgumentException">p_ParameterName</exception>
    /// <exception cref="System.ArgumentNullException">p_ConvertMethod</exception>
    /// <what>Gets the specified parameter and convert it to the desired type.</what>
    /// <before><paramref name="p_ParameterName" /> not null or empty, <paramref name="p_ConvertMethod" /> != null</before>
    /// <after>Returns the caught value or the default value.</after>
    public T GetParam<T>([NotNullOrEmpty] String p_ParameterName, [ItemNotNull] Func<String, T> p_ConvertMethod, T p_DefaultValue = default(T))
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);
      Precondition.NotNull(p_ConvertMethod, () => p_ConvertMethod);

      var returnVal = p_DefaultValue;

      // A missing name is not an error by itself: the converter receives an empty string, and only
      // if it throws is the absence reported.
      try
      {
        var parameterVal = (String)null;
        if (RawParameters.Contains(p_ParameterName))
        {
          parameterVal = RawParameters[p_ParameterName];
        }

        // Null is turned into an empty string, so converters never receive null and can treat a
        // missing parameter like an empty one.
        returnVal = p_ConvertMethod(parameterVal ?? String.Empty);
      }
      catch (Exception ex)
      {
        // A conversion failure on an absent name is rethrown as MissingParameterException; on a
        // present name it is logged and p_DefaultValue is returned.
        if (!RawParameters.Contains(p_ParameterName))
        {
          var message = string.Format(
            "The specified parameter name \"{0}\" is missing. Please make sure the parameter exist in the rendering parameters template, the additional parameters or the data source item.",
            p_ParameterName);
          s_Logger.Error(message);
          throw new MissingParameterException(p_ParameterName, ex);
        }

        var warning = string.Format(
          "An error occured while converting value \"{0}\" to type \"{1}\". Default value \"{2}\" will be returned instead.",
          RawParameters[p_ParameterName],
          typeof (T).FullName,
          p_DefaultValue);
        s_Logger.Warn(warning);
      }

      return returnVal;
    }

    /// <summary>
    /// Gets the name of the item field.
    /// </summary>
    /// <param name="p_ParameterName">Name of the parameter.</param>
    /// <param name="p_GetItemFieldNameMethod">The get item field name method.</param>
    private String GetItemFieldNameParam(String p_ParameterName, Func<IItem, String> p_GetItemFieldNameMethod)
    {
      // Requires the rendering-based constructor; with the parameters-only constructor m_Rendering
      // is null and this precondition fails.
      Precondition.NotNull(m_Rendering, () => m_Rendering);

      var name = this.GetStringParam(p_ParameterName);

      if (!string.IsNullOrEmpty(name))
      {
        // If name starts with '@' it is not a site core label and should be left intact
        if (!name.StartsWith('@'.ToString()))
        {
          // Resolves the value as an item path or ID; when no item is found the raw value is still
          // passed on to the field name conversion below.
          var item = m_Rendering.Item.Database.GetItem(name);
          if (item != null)
          {
            name = p_GetItemFieldNameMethod(item);
          }

          var contentSearchIndexable = this.m_Rendering.Item.ToIndexable();
          // Converts the resulting name to the search field name using the rendering item's
          // indexable context.
          name = this.m_FieldHelper.ToAldevelFieldName(contentSearchIndexable, name, true);
        }
      }

      return name;
    }

    /// <summary>
    /// Gets the item field value.
    /// </summary>
    /// <param name="p_ItemId">The item identifier.</param>
    /// <param name="p_GetItemFieldValueMethod">The get item field value method.</param>
    private String GetItemFieldValue(String p_ItemId, Func<IItem, String> p_GetItemFieldValueMethod)
    {
      // Falls back to the raw ID when it is empty or matches no item, so callers always get a
      // string and never null from a null-free input.
      string value = p_ItemId;

      if (!string.IsNullOrEmpty(p_ItemId))
      {
        var item = m_Rendering.Item.Database.GetItem(p_ItemId);
        if (item != null)
        {
          value = p_GetItemFieldValueMethod(item);
        }
        else
        {
          s_Logger.Warn("The item with ID '{0}' could not be found. The item ID will be returned instead of the list value.", p_ItemId);
        }
      }

      return value;
    }

    /// <summary>
    /// Merges any additional parameter with the rendering parameters.
    /// </summary>
    /// <param name="p_Parameters">The parameters.</param>
    private IDictionary<string, string> MergeAdditionalParameters(IDictionary<string, string> p_Parameters)
    {
      var mergedParameters = new Dictionary<string, string>();
      string parameters;
      // Reads the "Additional Parameters" entry as a URL-style query string, for example "a=1&b=2"
      // gives a=1 and b=2.
      if (this.m_Rendering.Parameters != null && this.m_Rendering.Parameters.ToDictionary().TryGetValue("Additional Parameters", out parameters))
      {
        NameValueCollection additionalParameters = WebUtil.ParseUrlParameters(parameters);
        foreach (string key in additionalParameters)
        {
          mergedParameters[key] = additionalParameters[key];
        }
      }
      // Rendering parameters are copied after the additional ones, so they overwrite duplicates;
      // the "Additional Parameters" entry itself is kept as a key too.
      p_Parameters.ForEach(item => mergedParameters[item.Key] = item.Value);
      return mergedParameters;
    }

    /// <summary>
    /// Merges the data source fields with the rendering parameters.
    /// </summary>
    /// <param name="p_Parameters">The parameters.</param>
    private IDictionary<string, string> MergeDataSourceFieldsWithRenderingParameters(IDictionary<string, string> p_Parameters)
    {
      // Copies the input so the dictionary passed in is not modified.
      var mergedParameters = new Dictionary<string, string>(p_Parameters);
      if (this.m_Rendering.DataSourceItem != null)
      {
        this.ApplyFieldValues(mergedParameters, this.m_Rendering.DataSourceItem.GetItemFields());
      }

      return mergedParameters;
    }

    /// <summary>
    /// Applies the field values. (Exclude the system fields, those starting with __, so that basic fields can still be used. Resharper complains with this action but better leave the code as is due to compatibility issue)
    /// </summary>
    /// <param name="p_Parameters">The parameters.</param>
    /// <param name="p_Fields">The fields.</param>
    private void ApplyFieldValues(IDictionary<string, string> p_Parameters, IEnumerable<IItemField> p_Fields)
    {
      foreach (var field in p_Fields)
      {
        // Fields whose names start with "__" are skipped so system fields never override
        // parameters.
        if (!field.Name.StartsWith("__"))
        {
          p_Parameters[field.Name] = field.Value;
        }
      }
    }

    #endregion
  }
}
