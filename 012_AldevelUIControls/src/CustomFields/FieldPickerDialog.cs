/*
 * Dialog for entering a field name. On the first, non-event load it prefills its text input from
 * the "value" query-string argument. When OK is pressed it sends the input's current text back as
 * the dialog result before the base class closes the dialog.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

using Sitecore.Web.UI.Pages;

namespace Aldevel.UI.Controls.CustomFields
{
  /// <summary>
  /// This class represent a picker dialog in which the user can pick a field from the search index in sitecore.
  /// </summary>
  public class FieldPickerDialog : DialogForm
  {
    /// <summary>
    /// Name of the query-string argument that carries the initial field value into the dialog.
    /// </summary>
    public const string VALUE_ARGUMENT = "value";

    #region Fields

    private readonly ISheerResponse m_SheerResponse;
    private readonly ISitecoreContext m_SitecoreContext;
    private readonly IWebUtil m_WebUtil;

    #endregion

    #region Properties

    protected Sitecore.Web.UI.HtmlControls.Edit FieldInput
    {
      get;
      set;
    }

    #endregion

    /// <summary>
    /// The parameterless constructor wires the default wrappers; the other constructor accepts any
    /// implementations, each checked by Precondition.NotNull.
    /// </summary>
    public FieldPickerDialog() : this(new SheerResponseWrapper(), new SitecoreContextWrapper(), new WebUtilWrapper()) { }

    public FieldPickerDialog(ISheerResponse p_SheerResponse, ISitecoreContext p_SitecoreContext, IWebUtil p_WebUtil)
    {
      Precondition.NotNull(p_SheerResponse, () => p_SheerResponse);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_WebUtil, () => p_WebUtil);

      m_SheerResponse = p_SheerResponse;
      m_SitecoreContext = p_SitecoreContext;
      m_WebUtil = p_WebUtil;
    }

    #region Protected methods

    protected override void OnOK(object p_Sender, EventArgs p_Args)
    {
      // The dialog value is set before base.OnOK runs, so it is in place when the base class
      // closes the dialog.
      m_SheerResponse.SetDialogValue(FieldInput.Value);
      base.OnOK(p_Sender, p_Args);
    }

    protected override void OnLoad(EventArgs p_Args)
    {
      base.OnLoad(p_Args);
      // The input is prefilled only outside client events, so text the user has typed is not
      // overwritten on later requests.
      if (!m_SitecoreContext.ClientPage.IsEvent)
      {
        FieldInput.Value = GetParameterValue();
      }
    }

    #endregion

    #region Private methods

    private string GetParameterValue()
    {
      return m_WebUtil.GetQueryString(VALUE_ARGUMENT);
    }

    #endregion
  }
}
