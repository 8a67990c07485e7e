using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Sitecore.Configuration;
using Sitecore.Reflection;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Returns the first Remote List available from the XPaths.
  /// </summary>
  public class FirstAvailableRemoteListFactory : IFactory
  {
    private const string DUMMY_METHOD_NAME = "NotSpecified";

    private readonly IRemoteListFactory m_RemoteListFactory;

    /// <summary>
    /// The list of XPaths to be used to find Remote Lists. XPaths will be used in
    /// the order they are in the list. The first that returns a Remote List will
    /// be used, the other ones will be discarded.
    /// </summary>
    internal IList<string> XPaths { get; private set; }

    /// <summary>
    /// Initializes a new instance of the FirstAvailableRemoteListFactory class.
    /// </summary>
    public FirstAvailableRemoteListFactory() : this(new RemoteListFactory())
    {
    }

    /// <summary>
    /// Initializes a new instance of the FirstAvailableRemoteListFactory class.
    /// </summary>
    /// <param name="p_RemoteListFactory">The remote list factory used to fetch the remote list.</param>
    internal FirstAvailableRemoteListFactory(IRemoteListFactory p_RemoteListFactory)
    {
      Precondition.NotNull(p_RemoteListFactory, () => p_RemoteListFactory);
      m_RemoteListFactory = p_RemoteListFactory;
      XPaths = new List<string>();
    }

    /// <summary>
    /// Adds an XPath to the list of XPaths used to find Remote Lists.
    /// </summary>
    /// <param name="p_XPath">The XPath to add.</param>
    public void AddXPath(string p_XPath)
    {
      // Null or empty XPaths are ignored, so they never reach the remote list lookup.
      if (!string.IsNullOrEmpty(p_XPath))
      {
        // Order of addition is the lookup order; an earlier XPath wins over a later one.
        XPaths.Add(p_XPath);
      }
    }

    /// <summary>
    /// Attempts to find a Remote List in the XPath list. The first list that isn't
    /// null will be used as the result of this method, the other ones are simply
    /// discarded.
    /// </summary>
    /// <param name="p_Identifier">Not important - it isn't used by the Remote
    /// List object.</param>
    /// <returns>Returns the first Remote List that it can find with the XPaths, which
    /// has been fed to this factory with the 'XPaths' property or returns an
    /// object list whose method is set to 'NotSpecified'.</returns>
    public object GetObject(string p_Identifier)
    {
      // Lookups stop at the first non-null list; later XPaths are not queried. With no XPaths or
      // no match, an ObjectList named by the dummy method is returned, so the result is never
      // null.
      return XPaths.Select(xPath => (object) m_RemoteListFactory.GetObject(xPath)).FirstOrDefault(list => list != null) ?? new ObjectList(DUMMY_METHOD_NAME);
    }
  }
}
