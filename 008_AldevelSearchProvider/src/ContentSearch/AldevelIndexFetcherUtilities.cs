/*
 * Resolves index-level settings for Aldevel indexes through the index fetcher. For the index
 * chosen for an indexable, it gets that index's configuration and index names builder. For a
 * database, it gets the hashed source names grouped by configuration. The per-indexable lookups
 * throw rather than return null when no Aldevel provider index is found or a required piece is
 * absent. The per-database lookup folds indexes that share a communication hash onto the
 * configuration of the first such index seen, so each distinct communication hash appears once
 * with all its sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Aldevel.AbstractLayer.Exceptions;
using Aldevel.AbstractLayer.Indexing;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Utils;

using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.ContentSearch
{
  public class AldevelIndexFetcherUtilities : IAldevelIndexFetcherUtilities
  {
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

    /// <summary>
    /// The parameterless constructor builds a default AldevelIndexFetcher.
    /// </summary>
    public AldevelIndexFetcherUtilities()
      : this(new AldevelIndexFetcher())
    {
    }

    public AldevelIndexFetcherUtilities(IAldevelIndexFetcher p_AldevelIndexFetcher)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
    }

    /// <summary>
    /// Gets the Aldevel index configuration.
    /// </summary>
    /// <param name="p_Indexable">The indexable.</param>
    /// <returns>The Aldevel index configuration.</returns>
    public AldevelIndexConfiguration GetIndexConfigurationForIndexable(IIndexable p_Indexable)
    {
      Precondition.NotNull(p_Indexable, () => p_Indexable);

      // GetAldevelSearchIndex returns null when the context pipeline yields no index name; the is
      // check is false for null, so that case also throws here.
      ISearchIndex providerIndex = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_Indexable);
      if (!(providerIndex is IProviderIndex))
      {
        throw new MissingSearchIndexException("There must be at least one Aldevel index.");
      }

      // A provider index without any configuration gets its own exception so the message can name
      // the index.
      if (providerIndex.Configuration == null)
      {
        throw new MissingSearchIndexConfigurationException(string.Format("The index \"{0}\" has no configuration.", providerIndex.Name));
      }

      // A configuration of any other type is reported with both the actual and the expected type
      // names.
      AldevelIndexConfiguration retVal = providerIndex.Configuration as AldevelIndexConfiguration;
      if (retVal == null)
      {
        throw new MissingSearchIndexConfigurationException(string.Format("The index configuration for index \"{0}\" is of type: \"{1}\" when type \"{2}\" was expected.",
          providerIndex.Name, providerIndex.Configuration.GetType().FullName, typeof(AldevelIndexConfiguration).FullName));
      }

      return retVal;
    }

    /// <summary>
    /// Gets the index names builder.
    /// </summary>
    /// <param name="p_Indexable">The indexable.</param>
    /// <returns>The index names builder.</returns>
    public IIndexNamesBuilder GetIndexNamesBuilderForIndexable(IIndexable p_Indexable)
    {
      Precondition.NotNull(p_Indexable, () => p_Indexable);

      ISearchIndex providerIndex = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_Indexable);
      if (!(providerIndex is IProviderIndex))
      {
        throw new MissingSearchIndexException("There must be at least one Aldevel index.");
      }

      IProviderIndex returnValue = providerIndex as IProviderIndex;
      // A missing names builder is reported with the index name.
      if (providerIndex is IProviderIndex == false || ((IProviderIndex)providerIndex).IndexNamesBuilder == null)
      {
        throw new AldevelSearchProviderException(string.Format("The index names builder is not defined for the index \"{0}\".", providerIndex.Name));
      }
      return returnValue.IndexNamesBuilder;
    }

    /// <summary>
    /// Get Source Hashes by Index Configuration.
    /// </summary>
    /// <param name="p_DatabaseName">The database name.</param>
    /// <returns>A dictionary where the key is the index configuration and value a list of hashed sources.</returns>
    public Dictionary<AldevelIndexConfiguration, IList<string>> GetSourceHashesByIndexConfigurationForDatabase(string p_DatabaseName)
    {
      // A null or empty database name fails the precondition before any index is read.
      Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);

      // Results are keyed by configuration, and the second map records, for each communication
      // hash, which configuration first claimed it.
      Dictionary<AldevelIndexConfiguration, IList<string>> SourceHashesByIndexConfiguration = new Dictionary<AldevelIndexConfiguration, IList<string>>();
      Dictionary<int, AldevelIndexConfiguration> IndexCommunicationHashCodes = new Dictionary<int, AldevelIndexConfiguration>();

      // Indexes that are not IProviderIndex are skipped, and enumeration order decides which
      // configuration represents a shared hash.
      foreach (IProviderIndex index in m_AldevelIndexFetcher.GetAldevelSearchIndexes().OfType<IProviderIndex>())
      {
        GetSourceHashesByIndex(index, p_DatabaseName, IndexCommunicationHashCodes, SourceHashesByIndexConfiguration);
      }

      return SourceHashesByIndexConfiguration;
    }

    private static void GetSourceHashesByIndex(IProviderIndex index, string p_DatabaseName, Dictionary<int, AldevelIndexConfiguration> indexCommunicationHashCodes, Dictionary<AldevelIndexConfiguration, IList<string>> sourceHashesByIndexConfiguration)
    {
      // The hash is read before the filters below, so every provider index passed in needs a
      // non-null IndexCommunication, even one that is later skipped.
      int IndexCommunicationHashCode = index.IndexCommunication.GetCommunicationHashCode();
      // Indexes whose configuration is not an AldevelIndexConfiguration contribute nothing.
      AldevelIndexConfiguration AldevelIndexConfiguration = (index as ISearchIndex).Configuration as AldevelIndexConfiguration;
      // Database names match with case here, unlike GetAldevelSearchIndexesForDatabase.
      if (AldevelIndexConfiguration != null && index.GetAssociatedDatabaseNames().Contains(p_DatabaseName))
      {
        // Example: indexes A and B share hash 7 and A comes first. A's configuration becomes the
        // key, B's source hash is appended to A's list, and B's configuration never appears as a
        // key.
        if (!indexCommunicationHashCodes.ContainsKey(IndexCommunicationHashCode))
        {
          indexCommunicationHashCodes[IndexCommunicationHashCode] = AldevelIndexConfiguration;
          sourceHashesByIndexConfiguration[AldevelIndexConfiguration] = new List<string>();
        }

        // The value is a list, so duplicate hashed source names are kept rather than merged.
        sourceHashesByIndexConfiguration[indexCommunicationHashCodes[IndexCommunicationHashCode]].Add(index.IndexNamesBuilder.BuildHashedSourceName());
      }
    }

    private void AddSourceHashMapping(IDictionary<string, HashSet<string>> p_Mappings, string p_DatabaseName, string p_SourceHash)
    {
      if (!p_Mappings.ContainsKey(p_DatabaseName))
      {
        p_Mappings[p_DatabaseName] = new HashSet<string>();
      }

      p_Mappings[p_DatabaseName].Add(p_SourceHash);
    }

    private IEnumerable<KeyValuePair<string, HashSet<string>>> FilterMappingsByDatabaseNames(IDictionary<string, HashSet<string>> p_Mappings, IEnumerable<string> p_DatabaseNames)
    {
      foreach (string databaseName in p_DatabaseNames)
      {
        HashSet<string> sourceHashes;
        if (p_Mappings.TryGetValue(databaseName, out sourceHashes))
        {
          yield return new KeyValuePair<string, HashSet<string>>(databaseName, sourceHashes);
        }
      }
    }

    private IEnumerable<KeyValuePair<string, string>> ExpandSourceHashMappings(IEnumerable<KeyValuePair<string, HashSet<string>>> p_Mappings)
    {
      foreach (var databaseMapping in p_Mappings)
      {
        foreach (string sourceHash in databaseMapping.Value)
        {
          yield return new KeyValuePair<string, string>(databaseMapping.Key, sourceHash);
        }
      }
    }
  }
}
