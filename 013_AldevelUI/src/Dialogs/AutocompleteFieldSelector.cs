/*
 * Dialog for choosing a field name with autocomplete. On first load it writes every field name
 * known to the current database's field fetcher, sorted and comma-joined, into a literal, and
 * prefills the input from the "Value" query string. On OK it returns the input text as the dialog
 * value. All collaborators are injected, and the parameterless constructor supplies default
 * implementations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Pages;

namespace Aldevel.UI.Dialogs
{
  [Obsolete(message: "This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AutocompleteFieldSelector : DialogForm
  {
    private readonly IFieldFetcher m_FieldFetcher;
    private readonly ISheerResponse m_SheerResponse;
    private readonly ISitecoreContext m_SitecoreContext;
    private readonly IWebUtil m_WebUtil;
    public const string VALUE_ARGUMENT = "value";

    protected Literal FieldList { get; set; }
    protected Edit FieldInput { get; set; }

    public AutocompleteFieldSelector() : this(new FieldHelper(), new SheerResponseWrapper(), new SitecoreContextWrapper(), new WebUtilWrapper())
    {
    }

    public AutocompleteFieldSelector(IFieldHelper p_FieldHelper, ISheerResponse p_SheerResponse, ISitecoreContext p_SitecoreContext, IWebUtil p_WebUtil)
    {
      Precondition.NotNull(p_FieldHelper, () => p_FieldHelper);
      Precondition.NotNull(p_SheerResponse, () => p_SheerResponse);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_WebUtil, () => p_WebUtil);

      // The fetcher is resolved once, at construction, for the database that is current at that
      // moment.
      m_FieldFetcher = p_FieldHelper.GetEffectiveFieldFetcher(p_SitecoreContext.GetCurrentDatabaseName(), true);
      m_SheerResponse = p_SheerResponse;
      m_SitecoreContext = p_SitecoreContext;
      m_WebUtil = p_WebUtil;
    }

    protected override void OnLoad(EventArgs p_Args)
    {
      base.OnLoad(p_Args);

      // The field list and prefill are built only on the initial request, not on Sheer events.
      if (!m_SitecoreContext.ClientPage.IsEvent)
      {
        InitializeFieldList();
        FieldInput.Value = GetParameterValue();
      }
    }

    protected override void OnOK(object p_Sender, EventArgs p_Args)
    {
      m_SheerResponse.SetDialogValue(FieldInput.Value);
      base.OnOK(p_Sender, p_Args);
    }

    private void InitializeFieldList()
    {
      IEnumerable<String> fieldNames = GetAllFieldNames();
      // With fields named Title and Body, the literal receives "Body,Title". An empty field list
      // yields an empty string.
      FieldList.Text = String.Join(",", fieldNames);
    }

    private string GetParameterValue()
    {
      // Reads the "Value" query string argument.
      return m_WebUtil.GetQueryString("Value");
    }

    private IEnumerable<string> GetAllFieldNames()
    {
      // Projects each field to its original name, then sorts with the default string comparer.
      // Duplicate names are kept.
      return from field in m_FieldFetcher.ListFieldInformation()
             select field.OriginalFieldName
               into field
               orderby field
               select field;
    }
  }
}
