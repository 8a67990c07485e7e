// Stand-in for the host's Sitecore.ContentSearch.ContentSearchManager: creates and initializes the indexes the host config lists under contentSearch/configuration/indexes, and finds them by name.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using Sitecore.Configuration;
using Sitecore.ContentSearch.Abstractions;
using Sitecore.ContentSearch.Exceptions;
using Sitecore.ContentSearch.Pipelines.GetContextIndex;
using Sitecore.Pipelines;

namespace Sitecore.ContentSearch
{
    public static class ContentSearchManager
    {
        private static readonly object s_Lock = new object();
        private static XmlDocument s_LoadedFrom;
        private static List<ISearchIndex> s_Indexes = new List<ISearchIndex>();

        public static IObjectLocator Locator { get; set; } = new ObjectLocator();

        /// <summary>The configured indexes, created and initialized once per loaded host config.</summary>
        public static IEnumerable<ISearchIndex> Indexes
        {
            get
            {
                lock (s_Lock)
                {
                    var configuration = Factory.GetConfiguration();
                    if (s_LoadedFrom != configuration)
                    {
                        var indexes = Factory.GetConfigNodes("contentSearch/configuration/indexes/index").OfType<XmlNode>().Select(Factory.CreateObject<ISearchIndex>).ToList();
                        s_Indexes = indexes;
                        s_LoadedFrom = configuration;
                        foreach (var index in indexes)
                        {
                            // An index that can't initialize yet (say, before its activation) stays listed; using it tells why.
                            try
                            {
                                index.Initialize();
                            }
                            catch (Exception exception)
                            {
                                Trace.TraceError("Index " + index.Name + " did not initialize: " + exception);
                            }
                        }
                    }
                    return s_Indexes.ToList();
                }
            }
        }

        /// <summary>False for an index of an earlier loaded config, which its update strategies then leave alone.</summary>
        public static bool IsCurrent(ISearchIndex index)
        {
            lock (s_Lock)
            {
                return s_Indexes.Contains(index);
            }
        }

        public static ISearchIndex GetIndex(string name)
        {
            return Indexes.FirstOrDefault(index => string.Equals(index.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? throw new IndexNotFoundException("Index " + name + " was not found");
        }

        /// <summary>The index the contentSearch.getContextIndex pipeline names for the indexable.</summary>
        public static ISearchIndex GetIndex(IIndexable indexable)
        {
            var args = new GetContextIndexArgs(indexable);
            CorePipeline.Run("contentSearch.getContextIndex", args, false);
            return string.IsNullOrEmpty(args.Result) ? throw new IndexNotFoundException("No index found for " + indexable?.AbsolutePath) : GetIndex(args.Result);
        }

        /// <summary>A search context on the index the indexable belongs to.</summary>
        public static IProviderSearchContext CreateSearchContext(IIndexable indexable)
        {
            return GetIndex(indexable).CreateSearchContext();
        }
    }
}
