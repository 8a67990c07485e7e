/*
 * Crawler that yields the templates it finds as a sequence.
 */
using Aldevel.Framework.Templates;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates
{
  public interface ITemplateItemCrawler
  {
    IEnumerable<ITemplate> GetTemplates();
  }
}
