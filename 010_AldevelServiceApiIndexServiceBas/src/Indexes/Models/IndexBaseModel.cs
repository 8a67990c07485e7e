/*
 * Carries one index's admin view, combining live provider data with any matching configuration
 * node.
 */
namespace Aldevel.Service.Api.IndexServiceBase.Indexes.Models
{
  using Aldevel.Framework.Rebuild;
  using System;
  using System.Collections.Generic;

  internal class IndexBaseModel
  {
    /// <summary>
    /// This is the configuration node's id attribute, left null when no node matches the index
    /// name.
    /// </summary>
    internal String Id { get; set; }
    internal String Name { get; set; }
    internal String Database { get; set; }
    internal String RebuildStatus { get; set; }
    internal String RefreshStatus { get; set; }
    internal String SourceName { get; set; }
    internal List<StrategyBaseModel> Strategies { get; set; }
    internal List<CrawlerBaseModel> Crawlers { get; set; }
    internal StatisticsBaseModel Statistics { get; set; }
    internal IndexRebuildSummary RebuildSteps { get; set; }
  }
}
