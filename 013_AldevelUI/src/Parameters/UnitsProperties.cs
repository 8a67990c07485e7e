using System;

namespace Aldevel.UI.Parameters
{
  /// <summary>
  /// A simple class that holds information relevant to bounds property values in the rendering templates.
  /// </summary>
  [Serializable]
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class UnitsProperties : IUnitsProperties
  {
    /// <summary>
    /// Gets and sets the value that units are displayed as. i.e. if km is the measurement unit, this will be kilometers.
    /// </summary>
    public String UnitsDisplayValue { get; private set; }

    /// <summary>
    /// Gets and sets the value used to convert the measure unit to meters for the query functions.
    /// </summary>
    public String UnitsConversionFactor { get; private set; }

    /// <summary>
    /// Constructor. Creates an instance of this object.
    /// </summary>
    /// <param name="p_UnitsDisplayValue">The property to be saved.</param>
    /// <param name="p_UnitsConversionFactor">The property to be saved.</param>
    public UnitsProperties(string p_UnitsDisplayValue, string p_UnitsConversionFactor)
    {
      UnitsDisplayValue = p_UnitsDisplayValue;
      // Both values are kept as strings, with no null check or numeric parsing here.
      UnitsConversionFactor = p_UnitsConversionFactor;
    }
  }
}
