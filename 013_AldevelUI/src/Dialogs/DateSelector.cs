/*
 * Date-only picker dialog. On first load it turns off the time part and sets the picker from the
 * "Value" query string. On OK it returns the picker's value through the Sheer response.
 */
using System;
using System.Reflection;
using System.Web.UI;
using Aldevel.Framework.Log;
using Sitecore;
using Sitecore.Web;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Pages;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Dialogs
{
  [Obsolete(message: "This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class DateSelector : DialogForm
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    public const string VALUE_ARGUMENT = "value";

    protected DateTimePicker Date { get; set; }

    protected override void OnLoad(EventArgs p_Args)
    {
      base.OnLoad(p_Args);
      if (!Context.ClientPage.IsEvent)
      {
        // The time part is hidden, and the date set below is truncated to midnight anyway.
        Date.ShowTime = false;
        Date.Value = GetParameterIsoDateValue();
      }
    }

    protected override void OnOK(object p_Sender, EventArgs p_Args)
    {
      SheerResponse.SetDialogValue(Date.Value);
      base.OnOK(p_Sender, p_Args);
    }

    private string GetParameterIsoDateValue()
    {
      string value = WebUtil.GetQueryString("Value");
      // Uses the parsed argument when it is an ISO date, otherwise the current UTC time. It keeps
      // only the date part, formats it as ISO and strips a trailing Z. A missing or malformed
      // argument therefore yields today's UTC date.
      return DateUtil.ToIsoDate((DateUtil.IsIsoDate(value) ? DateUtil.ParseDateTime(value, DateTime.UtcNow) : DateTime.UtcNow).Date).TrimEnd(new[] { 'Z' });
    }
  }
}
