using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.UI.Controls.CustomFields;
using Aldevel.UI.Controls.Dependencies;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.Text;
using UIUtil = Sitecore.UIUtil;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Controls.Controls
{
  /// <summary>
  /// Field picker field used in a Sitecore content editor to pick a field. This allows to call Field picker dialog
  /// that select an available field.
  /// </summary>
  public class FieldPickerField : Text, IContentField
  {
    /// <summary>
    /// Built from FieldPickerDialog's full type name, so renaming or moving that class changes the
    /// dialog opened.
    /// </summary>
    protected virtual string ControlName => $"control:{typeof(FieldPickerDialog).FullName}";

    private const string CONTROL_EDIT_FIELD_MESSAGE = "control:editfield";
    private const string CONTROL_CLEAR_FIELD_MESSAGE = "control:clearfield";
    private const string EDIT_FIELD = "EditField";
    private const string DIALOG_WIDTH = "337px";
    private const string DIALOG_HEIGHT = "400px";

    private readonly ISitecoreContext m_SitecoreContext;
    private readonly ISheerResponse m_SheerResponse;

    public FieldPickerField() : this(StaticControlsServiceFetcher.GetService<ISitecoreContext>(), StaticControlsServiceFetcher.GetService<ISheerResponse>())
    {
    }

    public FieldPickerField(ISitecoreContext p_SitecoreContext, ISheerResponse p_SheerResponse)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

      m_SitecoreContext = p_SitecoreContext;
      m_SheerResponse = p_SheerResponse;
    }

    /// <summary>
    /// Method handling a specified message from the content editor.
    /// Valid messages are:
    /// - <c>control:editfield</c>: Opens a FieldPickerDialog for the current field
    /// - <c>control:clearfield</c>: Clears the current value of the field
    /// </summary>
    /// <param name="p_Message">Message sent by the content editor</param>
    public override void HandleMessage(Message p_Message)
    {
      base.HandleMessage(p_Message);

      // Messages for another control, or with no name, stop here after the base class has handled
      // them.
      if (p_Message["id"] != ID || string.IsNullOrEmpty(p_Message.Name))
      {
        return;
      }
      if (p_Message.Name.EqualsIgnoreCase(CONTROL_EDIT_FIELD_MESSAGE))
      {
        // Starts the EditField pipeline by method name; the constant must match the EditField
        // method.
        m_SitecoreContext.ClientPage.Start(this, EDIT_FIELD);
      }
      else if (p_Message.Name.EqualsIgnoreCase(CONTROL_CLEAR_FIELD_MESSAGE))
      {
        SetValue("");
        SetModified();
      }
      else if (Value.Length > 0)
      {
        SetModified();
      }
    }

    /// <summary>
    /// Method to retrieve the field's value
    /// </summary>
    /// <returns>Field's value, as a string</returns>
    public string GetValue()
    {
      return Value;
    }

    /// <summary>
    /// Method to set the field's value
    /// </summary>
    /// <param name="p_Value">Field's value to set, as a string</param>
    public void SetValue(string p_Value)
    {
      Value = p_Value;
    }

    /// <summary>
    /// Facets to be displayed in the field picker dialog
    /// </summary>
    public string Source
    {
      get
      {
        // Kept in view state so it survives postbacks.
        return GetViewStateString("Source");
      }
      set
      {
        SetViewStateString("Source", value);
      }
    }

    /// <summary>
    /// Launches a FieldPickerDialog using the UI library to pick value for the Field field.
    /// </summary>
    /// <param name="p_Args">Arguments holding the result of the FieldPickerDialog if this is a postback</param>
    protected void EditField(ClientPipelineArgs p_Args)
    {
      // Runs twice: the first pass opens the dialog and waits, the postback pass reads its result.
      if (p_Args.IsPostBack)
      {
        // A dialog closed without a result leaves the value unchanged.
        if (p_Args.HasResult)
        {
          string fieldValue = p_Args.Result;
          // Only a different value marks the field modified, so confirming the current one does
          // not.
          if (Value != fieldValue)
          {
            SetModified();
            Value = fieldValue;
          }
        }
      }
      else
      {
        var sanitizedDialogUri = UIUtil.GetUri(ControlName);
        UrlString dialogUrl = new UrlString(sanitizedDialogUri);
        var fieldValue = GetValue();
        // An empty value is not passed, so the dialog opens with nothing preselected.
        if (!string.IsNullOrEmpty(fieldValue))
        {
          dialogUrl.Add("value", fieldValue);
        }

        m_SheerResponse.ShowModalDialog(dialogUrl.ToString(), DIALOG_WIDTH, DIALOG_HEIGHT, string.Empty, true);
        // Must follow ShowModalDialog so the pipeline resumes here with the dialog result.
        p_Args.WaitForPostBack();
      }
    }
  }
}
