using System.Collections.Generic;
using Aldevel.Framework.Jobs;
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;
using Aldevel.Service.Api.IndexService.Api.v1.Models.Rebuild;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Indexes
{
    /// <summary>
    /// Crawler definition. NewName carries a rename target next to the current Name.
    /// </summary>
    public class CrawlerModel
    {
        /// <summary>
        /// Name of the crawler.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// New name of the crawler.
        /// </summary>
        public string NewName { get; set; }

        /// <summary>
        /// The name of the database containing the crawler. (Ex: "master", "web")
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// Indicates if the crawler will stop when it encounters an error.
        /// </summary>
        public bool StopOnError { get; set; }

        /// <summary>
        /// Indicates if the crawler is read-only.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Value indicating the Sitecore item where the crawling will start from.
        /// </summary>
        public string Root { get; set; }

        /// <summary>
        /// Value indicating the type of updates this crawler will take care of.
        /// </summary>
        public string Type { get; set; }


        /// <summary>
        /// Refresh status as free text, unlike RefreshStatusModel, which derives its state from
        /// JobState.
        /// </summary>
        public string RefreshStatus { get; set; }

        /// <summary>
        /// Dictionary holding all the crawler properties with their name as the key.
        /// </summary>
        public Dictionary<string, CrawlerPropertiesModel> Properties { get; set; }
    }

    /// <summary>
    /// Mirrors an 'item' configuration node: text, XML, attributes and unnamed values kept side by
    /// side.
    /// </summary>
    public class CrawlerPropertiesModel
    {
        /// <summary>
        /// The inner text of the 'item' node.
        /// </summary>
        public string InnerText { get; set; }

        /// <summary>
        /// The inner xml of the 'item' node.
        /// </summary>
        public string InnerXml { get; set; }

        /// <summary>
        /// A dictionary containing all the attributes of the 'item' node.
        /// </summary>
        public Dictionary<string, object> Attributes { get; set; }

        /// <summary>
        /// A list containing all unnamed values of the 'item' node.
        /// </summary>
        public List<string> Values { get; set; }
    }


    /// <summary>
    /// Wrapper for the list of indexes, carrying a full IndexModel for each one.
    /// </summary>
    public class IndexesModel
    {
        /// <summary>
        /// An enumerable of all the index' names.
        /// </summary>
        public IEnumerable<IndexModel> Indexes { get; set; }
    }

    /// <summary>
    /// Full description of one index, including its crawlers, strategies, statistics and rebuild
    /// steps.
    /// </summary>
    public class IndexModel
    {
        /// <summary>
        /// Name of the index.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The name of the database attached to this index. (Ex: "master", "web")
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// The status of the rebuild.
        /// </summary>
        public string RebuildStatus { get; set; }

        /// <summary>
        /// The status of the refresh.
        /// </summary>
        public string RefreshStatus { get; set; }

        /// <summary>
        /// Corresponding source name.
        /// </summary>
        public string SourceName { get; set; }

        /// <summary>
        /// List of index strategies name.
        /// </summary>
        public IList<StrategyModel> Strategies { get; set; }

        /// <summary>
        /// List of index crawlers.
        /// </summary>
        public IList<CrawlerModel> Crawlers { get; set; }

        /// <summary>
        /// Index' statistics.
        /// </summary>
        public StatisticsModel Statistics { get; set; }

        /// <summary>
        /// Per-step progress of a rebuild. Each step has its own status and timestamps.
        /// </summary>
        public IList<RebuildStepModel> RebuildSteps { get; set; }
    }

    /// <summary>
    /// Represents the model of a rebuild status request's result.
    /// </summary>
    public class RebuildStatusModel
    {
        /// <summary>Indicates the state of the associated job.</summary>
        [PossibleValuesSwagger("Initializing")]
        [PossibleValuesSwagger("Queued")]
        [PossibleValuesSwagger("Running")]
        [PossibleValuesSwagger("Finished")]
        [PossibleValuesSwagger("Unknown")]
        public string RebuildState { get; internal set; }

        /// <summary>
        /// Stores the enum name so the JSON carries readable state text rather than a number.
        /// </summary>
        public RebuildStatusModel (JobState p_RebuildState)
        {
            RebuildState = p_RebuildState.ToString();
        }
    }

    /// <summary>
    /// Rebuild dates are nullable, so an index that was never rebuilt can report no date. The
    /// duration is plain text.
    /// </summary>
    public class StatisticsModel
    {
        /// <summary>
        /// Is the index currently rebuilding?
        /// </summary>
        public bool IsRebuildInProgress { get; set; }

        /// <summary>
        /// The last time this index was rebuilt.
        /// </summary>
        public System.DateTime? LastRebuildDate { get; set; }

        /// <summary>
        /// The total duration of the last rebuild.
        /// </summary>
        public string LastRebuildDuration { get; set; }

        /// <summary>
        /// The last rebuild ending time.
        /// </summary>
        public System.DateTime? LastRebuildEndDate { get; set; }

        /// <summary>
        /// Number of indexed documents.
        /// </summary>
        public long NumberOfDocuments { get; set; }
    }

    /// <summary>
    /// Only the strategy type name is exposed.
    /// </summary>
    public class StrategyModel
    {
        /// <summary>
        /// Value indicating the type of function used to resolve the item path.
        /// </summary>
        public string Type { get; set; }
    }
}
