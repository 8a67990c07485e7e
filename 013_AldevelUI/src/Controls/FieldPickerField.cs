/*
 * Provides a read-only content-editor text field whose value is chosen in a modal dialog.
 * HandleMessage reacts only to named messages addressed to this control's ID: an edit message
 * starts a client pipeline that runs EditField, and a clear message empties the value. EditField
 * runs in two passes. The first opens the dialog with the current value in its URL and waits for a
 * postback, and the second applies the dialog's result if it differs.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Sitecore;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.Text;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FieldPickerField : Text, IContentField
    {
        private readonly ISitecoreContext m_SitecoreContext;

        private readonly ISheerResponse m_SheerResponse;

        private const string CONTROL_EDIT_FIELD_MESSAGE = "control:editfield";

        private const string CONTROL_CLEAR_FIELD_MESSAGE = "control:clearfield";

        private const string EDIT_FIELD = "EditField";

        private const string DIALOG_WIDTH = "337px";

        private const string DIALOG_HEIGHT = "400px";

        /// <summary>
        /// Names the dialog control that EditField turns into the dialog URL; subclasses may
        /// override it.
        /// </summary>
        protected virtual string ControlName
        {
            get
            {
                return "control:Aldevel.UI.CustomFields.FieldPickerDialog";
            }
        }

        /// <summary>
        /// Uses live wrappers around the Sitecore context and the Sheer response.
        /// </summary>
        public FieldPickerField()
            : this(new SitecoreContextWrapper(), new SheerResponseWrapper())
        {
        }

        public FieldPickerField(ISitecoreContext p_SitecoreContext, ISheerResponse p_SheerResponse)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            m_SitecoreContext = p_SitecoreContext;
            m_SheerResponse = p_SheerResponse;
        }

        protected override void OnLoad(EventArgs p_EventArgs)
        {
            base.OnLoad(p_EventArgs);
            // Set after the base load on every request, so the text box can't be typed into and
            // changes come only through messages or the dialog.
            Disabled = true;
        }

        public override void HandleMessage(Message p_Message)
        {
            base.HandleMessage(p_Message);
            // The base handler always runs first; the branches below apply only to messages
            // carrying this control's ID and a non-empty name.
            if (p_Message["id"] == ID && !string.IsNullOrEmpty(p_Message.Name))
            {
                if (StringUtilities.EqualsIgnoreCase(p_Message.Name, CONTROL_EDIT_FIELD_MESSAGE))
                {
                    // Starts a client pipeline that invokes the method named by EDIT_FIELD on this
                    // control, so that constant must keep matching the EditField method name.
                    m_SitecoreContext.ClientPage.Start(this, EDIT_FIELD);
                }
                else if (StringUtilities.EqualsIgnoreCase(p_Message.Name, CONTROL_CLEAR_FIELD_MESSAGE))
                {
                    SetValue("");
                    this.SetModified();
                }
                else if (Value.Length > 0)
                {
                    this.SetModified();
                }
            }
        }

        public string GetValue()
        {
            return base.Value;
        }

        public void SetValue(string p_Value)
        {
            base.Value = p_Value;
        }

        public string Source
        {
            get
            {
                return GetViewStateString("Source");
            }
            set
            {
                SetViewStateString("Source", value);
            }
        }


        /// <summary>
        /// Without a postback, opens the dialog and waits. On the postback it applies a returned
        /// result, and a postback with no result changes nothing.
        /// </summary>
        protected void EditField(ClientPipelineArgs p_Args)
        {
            if (p_Args.IsPostBack)
            {
                if (p_Args.HasResult)
                {
                    string result = p_Args.Result;
                    // Marks the field modified and assigns only when the dialog returned a
                    // different value, so reselecting the same value leaves it unmodified.
                    if (Value != result)
                    {
                        this.SetModified();
                        Value = result;
                    }
                }
            }
            else
            {
                UrlString urlString = new UrlString(Sitecore.UIUtil.GetUri(ControlName));

                string value = GetValue();

                // The value parameter is left out of the URL when the field is empty.
                if (!string.IsNullOrEmpty(value))
                {
                    urlString.Add("value", value);
                }

                m_SheerResponse.ShowModalDialog(urlString.ToString(), DIALOG_WIDTH, DIALOG_HEIGHT, string.Empty, true);

                // Suspends the pipeline so EditField is called again with IsPostBack set once the
                // dialog closes.
                p_Args.WaitForPostBack();
            }
        }
    }
}
