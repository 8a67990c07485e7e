/*
 * A Sitecore placeholder that, once loaded, adds a sublayout at DefaultSublayoutPath when nothing
 * else has filled it. The optional DefaultSublayoutParameters are applied to that sublayout when
 * given.
 */
using System;
using System.Web.UI;
using Sitecore.Web.UI.WebControls;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelPlaceHolder : Placeholder
    {
        public string DefaultSublayoutPath { get; set; }
        public string DefaultSublayoutParameters { get; set; }

        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);
            SetDefaultSublayout();
        }

        private void SetDefaultSublayout()
        {
            // The default is added only when the placeholder is still empty and a path is set. For
            // example, zero controls with a set path adds one sublayout, while one existing
            // control adds nothing.
            if (Controls.Count == 0 && !String.IsNullOrEmpty(DefaultSublayoutPath))
            {
                var sublayout = new Sublayout();
                if (!String.IsNullOrEmpty(DefaultSublayoutParameters))
                {
                    sublayout.Parameters = DefaultSublayoutParameters;
                }
                sublayout.Path = DefaultSublayoutPath;
                Controls.Add(sublayout);
            }
        }
    }
}
