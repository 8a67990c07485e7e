// Stand-in for the host's Sitecore.Web.UI.HtmlControls.DateTimePicker: a date and time input of a shell dialog, its value in the host's ISO form.
namespace Sitecore.Web.UI.HtmlControls
{
    public class DateTimePicker : Control
    {
        public bool ShowTime { get { return GetViewStateBool("ShowTime"); } set { SetViewStateBool("ShowTime", value); } }
    }
}
