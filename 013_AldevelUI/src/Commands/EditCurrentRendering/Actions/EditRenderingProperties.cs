/*
 * Drives a two-pass client dialog for editing one rendering's parameters. On the first pass, Run
 * loads the layout XML kept in session under the handle name, finds the selected rendering, turns
 * its parameters into field descriptors for the template's editable fields, opens a modal field
 * editor and waits for a postback. On the postback, Run parses the editor result back into a
 * parameter string on the rendering, writes the layout to session, pushes it to the client as
 * JSON, notifies the parent page and drops the session entry. Helpers live in non-serialized
 * fields and are rebuilt with defaults after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;
using Sitecore.Text;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Commands.EditCurrentRendering.Actions
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  [Serializable]
  public class EditRenderingProperties
  {
    /// <summary>
    /// None of the helpers survive serialization; SetValuesOnDeserialized refills them with the
    /// default wrappers, so helpers passed to the second constructor are lost once an instance is
    /// serialized and restored.
    /// </summary>
    [NonSerialized]
    private IFieldHelper m_FieldHelper;
    [NonSerialized]
    private IItemHelper m_ItemHelper;
    [NonSerialized]
    private IFieldEditorResultParser m_ResultParser;
    [NonSerialized]
    private IRenderingParametersOptionsFactory m_OptionsFactory;
    [NonSerialized]
    private ILayoutDefinition m_LayoutDefinition;
    [NonSerialized]
    private ISheerResponse m_SheerResponse;
    [NonSerialized]
    private ISitecoreFeaturesResolver m_FeaturesResolver;
    [NonSerialized]
    private IWebUtil m_WebUtil;
    [NonSerialized]
    private IWebEditUtil m_WebEditUtil;

    public EditRenderingProperties()
    {
      Initialize();
    }

    /// <summary>
    /// Takes every helper explicitly instead of the default implementations that Initialize
    /// creates, and each one must be non-null.
    /// </summary>
    public EditRenderingProperties(IFieldHelper p_FieldHelper, IItemHelper p_ItemHelper,
      IFieldEditorResultParser p_ResultParser, IRenderingParametersOptionsFactory p_OptionsFactory,
      ILayoutDefinition p_LayoutDefinition, ISitecoreFeaturesResolver p_FeaturesResolver, ISheerResponse p_SheerResponse,
      IWebUtil p_WebUtil, IWebEditUtil p_WebEditUtil)
    {
      Precondition.NotNull(p_FieldHelper, () => p_FieldHelper);
      Precondition.NotNull(p_ItemHelper, () => p_ItemHelper);
      Precondition.NotNull(p_ResultParser, () => p_ResultParser);
      Precondition.NotNull(p_OptionsFactory, () => p_OptionsFactory);
      Precondition.NotNull(p_LayoutDefinition, () => p_LayoutDefinition);
      Precondition.NotNull(p_FeaturesResolver, () => p_FeaturesResolver);
      Precondition.NotNull(p_SheerResponse, () => p_SheerResponse);
      Precondition.NotNull(p_WebUtil, () => p_WebUtil);
      Precondition.NotNull(p_WebEditUtil, () => p_WebEditUtil);

      m_FieldHelper = p_FieldHelper;
      m_ItemHelper = p_ItemHelper;
      m_ResultParser = p_ResultParser;
      m_OptionsFactory = p_OptionsFactory;
      m_LayoutDefinition = p_LayoutDefinition;
      m_FeaturesResolver = p_FeaturesResolver;
      m_SheerResponse = p_SheerResponse;
      m_WebUtil = p_WebUtil;
      m_WebEditUtil = p_WebEditUtil;
    }

    public void Run(ClientPipelineArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      Run(new ClientPipelineArgsWrapper(p_Args));
    }

    public void Run(IClientPipelineArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      // The layout XML under the handle name must already be in session; an empty or missing value
      // fails the precondition before anything is parsed.
      string sessionValue = m_WebUtil.GetSessionString(p_Args.Parameters["handleName"]);

      Precondition.NotEmpty(sessionValue, () => sessionValue);

      // A missing selectedIndex converts to 0, while a non-numeric one makes Convert.ToInt32 throw
      // a FormatException.
      var args = new RenderingPropertiesFieldEditorArgs(p_Args.Parameters)
        {
          HandleName = p_Args.Parameters["handleName"],
          DeviceId = p_Args.Parameters["deviceId"],
          SelectedIndex = Convert.ToInt32(p_Args.Parameters["selectedIndex"]),
          LayoutDefinition =
            m_LayoutDefinition.Parse(sessionValue)
        };

      args.RenderingDefinition = SitecoreUtilities.GetRenderingDefinition(args);
      // The rendering item's standard values supply both the fields shown in the dialog and the
      // name lookup for field IDs when the result is saved.
      args.StandardValuesItem = m_ItemHelper.GetStandardValuesItem(args.RenderingDefinition.ItemID);

      if (!p_Args.IsPostBack)
      {
        IEnumerable<IFieldDescriptor> fieldDescriptors = GetEditableFields(args);
        ShowDialog(fieldDescriptors, p_Args);
      }
      else
      {
        // A postback without a result changes nothing and leaves the session entry in place.
        if (p_Args.HasResult)
        {
          Save(args, p_Args.Result);
        }
      }
    }

    [System.Runtime.Serialization.OnDeserialized]
    private void SetValuesOnDeserialized(System.Runtime.Serialization.StreamingContext p_Context)
    {
      Initialize();
    }

    private void Initialize()
    {
      m_FieldHelper = new FieldHelper();
      m_ItemHelper = new ItemHelper();
      m_ResultParser = new FieldEditorResultParser();
      m_OptionsFactory = new RenderingParametersOptionsFactory();
      m_LayoutDefinition = new LayoutDefinitionWrapper();
      m_FeaturesResolver = new SitecoreFeaturesResolver();
      m_SheerResponse = new SheerResponseWrapper();
      m_WebUtil = new WebUtilWrapper();
      m_WebEditUtil = new WebEditUtilWrapper();
    }

    private static IFieldDescriptor CreateFieldDescriptor(IItem p_Item, ITemplateFieldItem p_TemplateFieldItem,
      string p_FieldValue)
    {
      // The value is null when the rendering has no parameter for this field.
      IFieldDescriptor descriptor = new FieldDescriptorWrapper(p_Item, p_TemplateFieldItem.Name)
      {
        Value = p_FieldValue
      };

      return descriptor;
    }

    private string GetAdditionalParameters(IEnumerable<ITemplateFieldItem> p_BaseTemplateFields,
      NameValueCollection p_ItemFields)
    {
      // Returns the rendering parameters whose names match no editable field, compared
      // case-insensitively, as one query string. For example, parameters color=red and extra=1
      // with the editable field Color give a string built from extra=1 only.
      IEnumerable<string> baseFields = new HashSet<string>(p_BaseTemplateFields.Select(field => field.Name));
      IDictionary<string, string> itemFields = new Dictionary<string, string>();

      foreach (string field in p_ItemFields.AllKeys)
      {
        bool isExcludedField = baseFields.Any(
          baseField => string.Equals(baseField, field, StringComparison.OrdinalIgnoreCase));
        if (!isExcludedField)
        {
          itemFields[field] = p_ItemFields[field];
        }
      }

      return m_WebUtil.BuildQueryString(itemFields, false);
    }

    private IEnumerable<IFieldDescriptor> GetEditableFields(RenderingPropertiesFieldEditorArgs p_Args)
    {
      NameValueCollection fieldValues = SitecoreUtilities.ParseUrlParameters(p_Args.RenderingDefinition.Parameters);
      // A missing fields parameter is treated as an empty list rather than null.
      IEnumerable<string> editableFields = SitecoreUtilities.SplitPipeSeparatedString(
        p_Args.ClientParameters["fields"] ?? "");
      IEnumerable<ITemplateFieldItem> fields = m_FieldHelper.GetEditableFields(
        p_Args.StandardValuesItem.Template.Fields, editableFields);

      string additionalParameters = GetAdditionalParameters(fields, fieldValues);
      // Leftover parameters are folded into the Additional Parameters value and joined with & when
      // it already has content, so an existing a=1 and a leftover b=2 become a=1&b=2.
      if (!string.IsNullOrEmpty(additionalParameters))
      {
        if (!string.IsNullOrEmpty(fieldValues["Additional Parameters"]))
        {
          fieldValues["Additional Parameters"] += "&";
        }
        fieldValues["Additional Parameters"] += additionalParameters;
      }

      // Values are looked up by field name, and a field with no parameter gets null. The Select
      // is deferred, so descriptors are built only when enumerated.
      return fields.Select(field => CreateFieldDescriptor(p_Args.StandardValuesItem, field, fieldValues[field.Name]));
    }

    /// <summary>
    /// Order matters here: the XML is stored first, then read back under the same key for the JSON
    /// conversion, and the entry is removed only after the client has been updated.
    /// </summary>
    private void SaveNewLayoutDefinition(RenderingPropertiesFieldEditorArgs p_Args)
    {
      m_WebUtil.SetSessionValue(p_Args.ClientParameters["handleName"], p_Args.LayoutDefinition.ToXml());

      m_SheerResponse.SetAttribute("scLayoutDefinition", "value",
        m_WebEditUtil.ConvertXMLLayoutToJSON(
          m_WebUtil.GetSessionString(p_Args.ClientParameters["handleName"])));

      m_SheerResponse.JavascriptEval(
        "window.parent.Sitecore.PageModes.ChromeManager.handleMessage('chrome:rendering:propertiescompleted');");

      m_WebUtil.RemoveSessionValue(p_Args.ClientParameters["handleName"]);
    }

    private void Save(RenderingPropertiesFieldEditorArgs p_Args, string p_Result)
    {
      // Parameters are written onto the rendering definition before the layout is serialized, so
      // the XML put into session carries the edited values.
      SaveParameters(p_Args, p_Result);
      SaveNewLayoutDefinition(p_Args);
    }

    private void SaveParameters(RenderingPropertiesFieldEditorArgs p_Args, string p_Result)
    {
      // Builds the new parameter string from scratch, so parameters absent from the editor result
      // are dropped, and a repeated key keeps the last value written.
      var propertiesParameters = new UrlString();

      foreach (IFieldDescriptor fieldDescriptor in m_ResultParser.Parse(p_Result))
      {
        string fieldName = p_Args.StandardValuesItem.GetFieldName(fieldDescriptor.FieldID);

        // The Additional Parameters field is split back into separate keys, and each non-empty
        // value is URL-encoded so that characters such as & or spaces cannot break the resulting
        // query string. Any other field is stored under its field name as is.
        if (fieldName.Equals("Additional Parameters"))
        {
          if (!string.IsNullOrEmpty(fieldDescriptor.Value))
          {
            foreach (var parameters in m_WebUtil.ParseUrlParameters(fieldDescriptor.Value))
            {
              var value = parameters.Value;
              if(!string.IsNullOrEmpty(value))
              {
                value = m_WebUtil.UrlEncode(value);
              }
              propertiesParameters[parameters.Key] = value;
            }
          }
        }
        else
        {
          propertiesParameters[fieldName] = fieldDescriptor.Value;
        }
      }

      p_Args.RenderingDefinition.Parameters = propertiesParameters.ToString();
    }

    private void ShowDialog(IEnumerable<IFieldDescriptor> p_FieldDescriptors, IClientPipelineArgs p_Args)
    {
      IRenderingParametersFieldEditorOptions options = m_OptionsFactory.GetFieldEditorOptions(p_FieldDescriptors);
      options.DialogTitle = "Control Properties";
      options.HandleName = p_Args.Parameters["handleName"];
      options.PreserveSections = true;

      // Opens a 720 by 480 modal editor; WaitForPostBack makes the pipeline call Run again as a
      // postback once the dialog closes.
      m_SheerResponse.ShowModalDialog(options.ToUrlString(), "720", "480", "", true);
      p_Args.WaitForPostBack();
    }
  }
}
