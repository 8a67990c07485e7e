/*
 * Exposes units display text and a conversion factor, both as strings.
 */
using System;

namespace Aldevel.UI.Parameters
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IUnitsProperties
  {
    string UnitsDisplayValue { get; }

    string UnitsConversionFactor { get; }
  }
}
