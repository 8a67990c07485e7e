/*
 * Holds default settings for query mapping as settable properties. The constructor sets the
 * numeric defaults and an empty facet list, while the query parameter, boosting rules and external
 * source and collection lists stay null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Configuration;

namespace Aldevel.SearchProvider.LinqBase
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelQueryMapperOptions
  {
    public int DefaultNumberOfResults { get; set; }
    public int DefaultNumberOfFacetValues { get; set; }
    public int DefaultFacetInjectionDepth { get; set; }
    public IEnumerable<FacetConfiguration> DefaultFacetOptions { get; set; }
    public string AdditionalQueryParameter { get; set; }
    public string AdditionalBoostingRules { get; set; }
    public IEnumerable<string> ExternalSources { get; set; }
    public IEnumerable<string> ExternalCollections { get; set; }

    public AldevelQueryMapperOptions()
    {
      DefaultNumberOfResults = 10;
      DefaultNumberOfFacetValues = 16;
      DefaultFacetInjectionDepth = 1000;
      // Empty rather than null, so default facets can be enumerated without a null check.
      DefaultFacetOptions = Enumerable.Empty<FacetConfiguration>();
    }
  }
}
