// Stand-in for the host's Sitecore.Layouts.RenderingSettings: the data source and parameters of a rendering in a layout.
namespace Sitecore.Layouts
{
    public class RenderingSettings
    {
        public string DataSource { get; set; }

        public string Parameters { get; set; }
    }
}
