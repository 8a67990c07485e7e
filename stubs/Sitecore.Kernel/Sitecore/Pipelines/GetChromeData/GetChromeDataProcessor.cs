// Stand-in for the host's Sitecore.Pipelines.GetChromeData.GetChromeDataProcessor: a processor of the getChromeData pipeline.
namespace Sitecore.Pipelines.GetChromeData
{
    public abstract class GetChromeDataProcessor
    {
        public abstract void Process(GetChromeDataArgs args);
    }
}
