// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Control: a shell control, a plain web control here.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Control : System.Web.UI.WebControls.WebControl
    {
        // The id, class and style attributes, each with a leading space.
        protected string ControlAttributes
        {
            get
            {
                string attributes = " id=\"" + ClientID + "\"";
                if (!string.IsNullOrEmpty(CssClass)) attributes += " class=\"" + CssClass.Trim() + "\"";
                string style = Style.Value;
                if (!string.IsNullOrEmpty(style)) attributes += " style=\"" + style + "\"";
                return attributes;
            }
        }

        protected override void Render(System.Web.UI.HtmlTextWriter output)
        {
            DoRender(output);
        }

        protected virtual void DoRender(System.Web.UI.HtmlTextWriter output)
        {
            base.Render(output);
        }

        private static int s_UniqueCount;

        public virtual string Value { get { return GetViewStateString("Value"); } set { SetViewStateString("Value", value); } }

        public string Class { get { return CssClass; } set { CssClass = value; } }

        public bool Activation { get { return GetViewStateBool("Activation"); } set { SetViewStateBool("Activation", value); } }

        public bool Disabled { get { return !Enabled; } set { Enabled = !value; } }

        public string Header { get { return GetViewStateString("Header"); } set { SetViewStateString("Header", value); } }

        public string Change { get { return GetViewStateString("Change"); } set { SetViewStateString("Change", value); } }

        public static string GetUniqueID(string prefix)
        {
            return prefix + System.Threading.Interlocked.Increment(ref s_UniqueCount);
        }

        /// <summary>The ID of a sub-control of this one: this control's ID, '_' and the name.</summary>
        public string GetID(string name)
        {
            return ID + "_" + name;
        }

        /// <summary>Handles a message the shell sends this control; the plain control does nothing with it.</summary>
        public virtual void HandleMessage(Sitecore.Web.UI.Sheer.Message message)
        {
        }

        /// <summary>Marks the edited field as changed, read back by the shell as the "Modified" view state value.</summary>
        protected void SetModified()
        {
            SetViewStateBool("Modified", true);
        }

        protected string GetViewStateString(string key, string defaultValue = "")
        {
            return ViewState[key] as string ?? defaultValue;
        }

        protected void SetViewStateString(string key, string value)
        {
            ViewState[key] = value;
        }

        protected bool GetViewStateBool(string key, bool defaultValue = false)
        {
            return ViewState[key] as bool? ?? defaultValue;
        }

        protected void SetViewStateBool(string key, bool value, bool defaultValue = false)
        {
            ViewState[key] = value;
        }
    }
}
