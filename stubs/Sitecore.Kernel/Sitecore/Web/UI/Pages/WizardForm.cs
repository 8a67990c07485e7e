// Stand-in for the host's Sitecore.Web.UI.Pages.WizardForm: a shell wizard; Next and Back move between its page ids, asking ActivePageChanging first.
using System;
using System.Collections.Generic;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;

namespace Sitecore.Web.UI.Pages
{
    public class WizardForm : BaseForm
    {
        public List<string> Pages { get; } = new List<string>();

        public Button NextButton { get; set; } = new Button { Header = "Next >" };

        public Button BackButton { get; set; } = new Button { Header = "< Back" };

        public Button CancelButton { get; set; } = new Button { Header = "Cancel" };

        public string Active { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Active == null && Pages.Count > 0) {
                Active = Pages[0];
            }
        }

        protected virtual void Next()
        {
            Move(Pages.IndexOf(Active) + 1);
        }

        protected virtual void Back()
        {
            Move(Pages.IndexOf(Active) - 1);
        }

        private void Move(int index)
        {
            if (index < 0 || index >= Pages.Count) {
                return;
            }
            var page = Pages[index];
            if (ActivePageChanging(Active, ref page)) {
                var previous = Active;
                Active = page;
                ActivePageChanged(page, previous);
            }
        }

        protected virtual bool ActivePageChanging(string page, ref string newpage)
        {
            return true;
        }

        protected virtual void ActivePageChanged(string page, string oldPage)
        {
            BackButton.Disabled = Pages.IndexOf(page) <= 0;
        }
    }
}
