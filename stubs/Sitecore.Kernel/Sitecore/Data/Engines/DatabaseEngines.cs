// Stand-in for the host's Sitecore.Data.Engines.DatabaseEngines: the engines of a database (its history).
namespace Sitecore.Data.Engines
{
    public class DatabaseEngines
    {
        public HistoryEngine HistoryEngine { get; set; } = new HistoryEngine();
    }
}
