/*
 * Describes a controller by its name prefix, an optional version and its route prefix. All three
 * are required to be non-empty at construction and cannot be changed afterwards from outside the
 * class.
 */
using Aldevel.Framework.CNL;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Models
{
  public class ControllerMetadata
  {
    /// <summary>
    /// Sentinel stored when no version is given. HasVersion compares against it, so a real version
    /// equal to this exact text would read as unversioned.
    /// </summary>
    private const string NO_VERSION = "NO VERSION";

    public string NamePrefix { get; private set; }
    private readonly string m_Version;
    public string Version { get { return m_Version; } }

    public string AldevelRoutePrefix { get; private set; }

    public ControllerMetadata(string p_NamePrefix, string p_AldevelRoutePrefix) : this(p_NamePrefix, NO_VERSION, p_AldevelRoutePrefix)
    {
    }

    public ControllerMetadata(string p_NamePrefix, string p_Version, string p_AldevelRoutePrefix)
    {
      p_NamePrefix.NotEmpty(() => p_NamePrefix);
      p_Version.NotEmpty(() => p_Version);
      p_AldevelRoutePrefix.NotEmpty(() => p_AldevelRoutePrefix);

      NamePrefix = p_NamePrefix;
      m_Version = p_Version;
      AldevelRoutePrefix = p_AldevelRoutePrefix;
    }

    public bool HasVersion()
    {
      return m_Version != NO_VERSION;
    }
  }
}
