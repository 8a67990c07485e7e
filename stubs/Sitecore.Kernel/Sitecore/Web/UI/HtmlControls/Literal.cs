// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Literal: a piece of text in a shell form, written out as it is.
namespace Sitecore.Web.UI.HtmlControls
{
    public class Literal : Control
    {
        public Literal()
        {
        }

        public Literal(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            writer.Write(Text);
        }
    }
}
