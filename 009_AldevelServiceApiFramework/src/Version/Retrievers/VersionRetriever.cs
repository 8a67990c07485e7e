/*
 * Lists the API versions found in an assembly's namespaces, newest first, and picks the latest
 * one. Namespaces come from INamespaceRetriever, and INamespaceVersionExtractor reduces each one
 * to a version. Duplicates are removed, the values are sorted in descending order and each is
 * wrapped as an ApiVersion. Results are cached per assembly code base in a static dictionary
 * shared by every instance, so an assembly's list is built with the collaborators of whichever
 * instance asked for it first.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Routes.Exceptions;
using Aldevel.Service.Api.Framework.Version.Metadata;

namespace Aldevel.Service.Api.Framework.Version.Retrievers
{
  public class VersionRetriever : IVersionRetriever
  {
    private readonly INamespaceRetriever m_NamespaceRetriever;
    private readonly INamespaceVersionExtractor m_NamespaceVersionExtractor;
    /// <summary>
    /// Keyed by IAssembly.CodeBase, and entries are never removed. GetOrAdd may run the factory
    /// more than once when first calls happen at the same time, but only one result is stored.
    /// </summary>
    private static readonly ConcurrentDictionary<string, ICollection<ApiVersion>> s_Cache = new ConcurrentDictionary<string, ICollection<ApiVersion>>();

    public VersionRetriever() 
      : this (new NamespaceWithVersionRetriever(), new NamespaceVersionExtractor())
    {}

    internal VersionRetriever(INamespaceRetriever p_NamespaceRetriever, INamespaceVersionExtractor p_NamespaceVersionExtractor)
  {
      Precondition.NotNull(p_NamespaceRetriever, () => () => p_NamespaceRetriever);
      Precondition.NotNull(p_NamespaceVersionExtractor, () => () => p_NamespaceVersionExtractor);

      m_NamespaceRetriever = p_NamespaceRetriever;
      m_NamespaceVersionExtractor = p_NamespaceVersionExtractor;
    }

    public IEnumerable<ApiVersion> RetrieveAllVersionsInDescendingOrder(IAssembly p_Assembly)
    {
      Precondition.NotNull(p_Assembly, () => () => p_Assembly);

      // Returns the cached collection instance itself, so every caller for the same code base
      // shares it.
      return GetAllVersionsInDescendingOrder(p_Assembly);
    }

    public ApiVersion RetrieveLatestVersion(IAssembly p_Assembly)
    {
      Precondition.NotNull(p_Assembly, () => () => p_Assembly);

      List<ApiVersion> allVersionsInDescendingOrder = RetrieveAllVersionsInDescendingOrder(p_Assembly).ToList();

      // An empty list throws instead of returning null. Otherwise the first element is the highest
      // version: for example, extracted values 1, 3, 3, 2 become 3, 2, 1, and 3 is returned.
      if (allVersionsInDescendingOrder.Count == 0)
      {
        throw new NamespaceNameException($"No namespace contains a version in assembly \"{p_Assembly.GetName().Name}\".");
      }

      return allVersionsInDescendingOrder.First();
    }

    private ICollection<ApiVersion> GetAllVersionsInDescendingOrder(IAssembly p_Assembly)
    {
      return s_Cache.GetOrAdd(p_Assembly.CodeBase, p_Key =>
      {
        return AddAllVersionsInDescendingOrder(p_Assembly);
      });
    }

    private ICollection<ApiVersion> AddAllVersionsInDescendingOrder(IAssembly p_Assembly)
    {
      return m_NamespaceRetriever
        .Retrieve(p_Assembly)
        .Select(m_NamespaceVersionExtractor.Extract)
        .Distinct()
        .OrderByDescending(p_Version => p_Version)
        .Select(p_Version => new ApiVersion(p_Version))
        .ToList();
    }
  }
}
