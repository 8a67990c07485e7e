/*
 * Reads version metadata from Aldevel.SearchProvider.dll, which it looks for in the folder of a
 * given assembly (by default the executing one). The search-provider assembly is loaded through
 * one shared Lazy. Three further Lazy values read its AssemblyFileVersion,
 * ExpectedSitecoreVersions and LatestSupportedSitecoreVersion attributes on first access. Nothing
 * touches the file system until a version property is read, so any load failure surfaces at that
 * point rather than at construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Compatibility
{
  public class AldevelForSitecoreVersionResolver : IAldevelForSitecoreVersionResolver
  {
    private const string SEARCH_PROVIDER_ASSEMBLY_FILENAME = "Aldevel.SearchProvider.dll";

    private readonly Lazy<IAssembly> m_SearchProviderAssembly;
    private readonly Lazy<Version> m_AldevelForSitecoreVersion;
    private readonly Lazy<IEnumerable<Version>> m_ExpectedSitecoreVersions;
    private readonly Lazy<Version> m_LatestSupportedSitecoreVersion;

    public Version AldevelForSitecoreVersion
    {
      get
      {
        return m_AldevelForSitecoreVersion.Value;
      }
    }

    public IEnumerable<Version> ExpectedSitecoreVersions
    {
      get
      {
        return m_ExpectedSitecoreVersions.Value;
      }
    }

    public Version LatestSupportedSitecoreVersion
    {
      get
      {
        return m_LatestSupportedSitecoreVersion.Value;
      }
    }

    public string GetAldevelForSitecoreVersionAsString()
    {
      return SafeVersionToString(AldevelForSitecoreVersion);
    }

    public AldevelForSitecoreVersionResolver()
      : this(new AssemblyWrapper(Assembly.GetExecutingAssembly()))
    {
    }

    public AldevelForSitecoreVersionResolver(IAssembly p_AssemblyWrapper)
    {
      Precondition.NotNull(p_AssemblyWrapper, () => p_AssemblyWrapper);

      // The other three lazies all read from this one, so the DLL is loaded once per resolver.
      m_SearchProviderAssembly = new Lazy<IAssembly>(() => GetSearchProviderAssemblyFromAssemblyPath(p_AssemblyWrapper));
      m_AldevelForSitecoreVersion = new Lazy<Version>(() => GetAldevelForSitecoreVersion(m_SearchProviderAssembly.Value));
      m_ExpectedSitecoreVersions = new Lazy<IEnumerable<Version>>(() => GetExpectedSitecoreVersions(m_SearchProviderAssembly.Value));
      m_LatestSupportedSitecoreVersion = new Lazy<Version>(() => GetLatestSupportedSitecoreVersion(m_SearchProviderAssembly.Value));
    }

    private IAssembly GetSearchProviderAssemblyFromAssemblyPath(IAssembly p_Assembly)
    {
      var executingAssemblyLocalPath = new Uri(p_Assembly.CodeBase).LocalPath;
      var assemblyFolder = Path.GetDirectoryName(executingAssemblyLocalPath);
      // Path.GetDirectoryName returns null for a root path, which leaves no folder to search.
      if (assemblyFolder == null)
      {
        throw new InvalidAssemblyPathException($"The current executing assembly has an invalid path: '{executingAssemblyLocalPath}'.");
      }

      var searchProviderAssemblyFilePath = Path.Combine(assemblyFolder, SEARCH_PROVIDER_ASSEMBLY_FILENAME);
      return p_Assembly.LoadFile(searchProviderAssemblyFilePath);
    }

    private Version GetAldevelForSitecoreVersion(IAssembly p_SearchProviderAssembly)
    {
      var customAttributes = p_SearchProviderAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute)).Cast<AssemblyFileVersionAttribute>();
      var assemblyVersionAttribute = customAttributes.FirstOrDefault();

      if (assemblyVersionAttribute == null)
      {
        // Without a file-version attribute the result is 0.0, not null.
        return new Version();
      }

      // The attribute text goes through VersionParser, so a ";"-separated value keeps only its
      // first entry and "[unknown]" becomes 0.0.
      return VersionParser.Parse(assemblyVersionAttribute.Version).FirstOrDefault();
    }

    private IEnumerable<Version> GetExpectedSitecoreVersions(IAssembly p_SearchProviderAssembly)
    {
      var attribute = p_SearchProviderAssembly.GetCustomAttributes(typeof(ExpectedSitecoreVersionsAttribute)).Cast<ExpectedSitecoreVersionsAttribute>().FirstOrDefault();
      // Null when the assembly carries no such attribute; the latest supported version below
      // behaves the same way.
      return attribute?.ExpectedSitecoreVersions;
    }

    private Version GetLatestSupportedSitecoreVersion(IAssembly p_SearchProviderAssembly)
    {
      var attribute = p_SearchProviderAssembly.GetCustomAttributes(typeof(LatestSupportedSitecoreVersionAttribute)).Cast<LatestSupportedSitecoreVersionAttribute>().FirstOrDefault();
      return attribute?.LatestSupportedSitecoreVersion;
    }

    private string SafeVersionToString(Version p_Version)
    {
      // Gives a printable string even when the version is null.
      return p_Version != null ? p_Version.ToString() : "unknown";
    }
  }
}
