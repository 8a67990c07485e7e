/*
 * Holds the Sitecore versions parsed from a ";"-separated string given at assembly level.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Compatibility
{
  /// <summary>The list of Sitecore versions expected with this framework.</summary>
  [AttributeUsage(AttributeTargets.Assembly)]
  public class ExpectedSitecoreVersionsAttribute : Attribute
  {
    public IEnumerable<Version> ExpectedSitecoreVersions { get; private set; }

    public ExpectedSitecoreVersionsAttribute(string p_ExpectedSitecoreVersions)
    {
      Precondition.NotEmpty(p_ExpectedSitecoreVersions, () => p_ExpectedSitecoreVersions);

      // Parse is an iterator, so a malformed entry throws FormatException only when the property
      // is enumerated. Each enumeration parses the string again.
      ExpectedSitecoreVersions = VersionParser.Parse(p_ExpectedSitecoreVersions);
    }
  }
}
