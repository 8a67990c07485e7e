/*
 * Dialog that shows a single text input, fills it from the "value" query string argument on first
 * load, and on OK returns whatever the input then holds as the dialog value. Its Sheer response,
 * context and web utility calls all pass through injected interfaces. The parameterless
 * constructor supplies the standard wrappers.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Pages;

namespace Aldevel.UI.CustomFields
{
  [Obsolete(message: "This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class FieldPickerDialog : DialogForm
  {
    private readonly ISheerResponse m_SheerResponse;
    private readonly ISitecoreContext m_SitecoreContext;
    private readonly IWebUtil m_WebUtil;

    /// <summary>
    /// Name of the query string argument that GetParameterValue reads to prefill the input.
    /// </summary>
    public const string VALUE_ARGUMENT = "value";

    protected Edit FieldInput { get; set; }
    
    public FieldPickerDialog() : this(new SheerResponseWrapper(), new SitecoreContextWrapper(), new WebUtilWrapper())
    {
    }

    /// <summary>
    /// Each dependency is checked with Precondition.NotNull before being stored.
    /// </summary>
    public FieldPickerDialog(ISheerResponse p_SheerResponse, ISitecoreContext p_SitecoreContext, IWebUtil p_WebUtil)
    {
      Precondition.NotNull(p_SheerResponse, () => p_SheerResponse);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_WebUtil, () => p_WebUtil);
      
      m_SheerResponse = p_SheerResponse;
      m_SitecoreContext = p_SitecoreContext;
      m_WebUtil = p_WebUtil;
    }

    protected override void OnOK(object p_Sender, EventArgs p_Args)
    {
      // The input's current text becomes the dialog result before the base OK handling runs.
      m_SheerResponse.SetDialogValue(FieldInput.Value);
      base.OnOK(p_Sender, p_Args);
    }

    protected override void OnLoad(EventArgs p_Args)
    {
      base.OnLoad(p_Args);
      
      // Prefills only on the initial load. During Sheer events the value the user has edited is
      // kept.
      if (!m_SitecoreContext.ClientPage.IsEvent)
      {
        FieldInput.Value = GetParameterValue();
      }
    }

    private string GetParameterValue()
    {
      return m_WebUtil.GetQueryString(VALUE_ARGUMENT);
    }
  }
}
