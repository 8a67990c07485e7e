/*
 * Assembly-level attribute carrying a version string, which
 * AldevelSearchUiVersionFromAssemblyFetcher reads back by reflection.
 */
using System;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.Assembly
{
  /// <summary>
  /// Restricted to assemblies, and AllowMultiple defaults to false, so an assembly carries at most
  /// one of these.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly)]
  public class AldevelSearchUiVersionAttribute : Attribute
  {
    ///////////////////////////////////////////////////////////////////////////
    // Constructors
    ///////////////////////////////////////////////////////////////////////////

    public AldevelSearchUiVersionAttribute(string p_AldevelSearchUiVersion)
    {
      // The argument passes through Precondition.NotEmpty before it is stored.
      Precondition.NotEmpty(p_AldevelSearchUiVersion, () => p_AldevelSearchUiVersion);
      AldevelSearchUiVersion = p_AldevelSearchUiVersion;
    }

    ///////////////////////////////////////////////////////////////////////////
    // Properties
    ///////////////////////////////////////////////////////////////////////////

    public string AldevelSearchUiVersion { get; private set; }
  }
}
