// Stand-in for the host's Sitecore.Layouts.RenderingReference: a rendering placed in a layout.
using Sitecore.Data;

namespace Sitecore.Layouts
{
    public class RenderingReference
    {
        public string Placeholder { get; set; }

        public ID RenderingID { get; set; }

        public RenderingSettings Settings { get; set; }
    }
}
