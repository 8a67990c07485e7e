/*
 * Holds a display name and an optional integer conversion factor, which are set only through the
 * constructors. The parameterless form gives an empty name and no factor.
 */
namespace Aldevel.UI.Core.Parameters
{
    public class DistanceUnitTypeProperties : IDistanceUnitTypeProperties
    {
        public DistanceUnitTypeProperties()
            : this("", null)
        {
        }

        public DistanceUnitTypeProperties(string p_DisplayName, int? p_ConversionFactor)
        {
            DisplayName = p_DisplayName;
            ConversionFactor = p_ConversionFactor;
        }

        public string DisplayName { get; private set; }

        public int? ConversionFactor { get; private set; }
    }
}
