// Stand-in for the host's Sitecore.Pipelines.GetChromeData.GetChromeDataArgs: the arguments of the getChromeData pipeline.
using Sitecore.Data.Items;
using Sitecore.Web.UI.PageModes;

namespace Sitecore.Pipelines.GetChromeData
{
    public class GetChromeDataArgs : PipelineArgs
    {
        public GetChromeDataArgs(string chromeType, Item item)
        {
            ChromeType = chromeType;
            Item = item;
        }

        public string ChromeType { get; private set; }

        public Item Item { get; private set; }

        public ChromeData ChromeData { get; } = new ChromeData();
    }
}
