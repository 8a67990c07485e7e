/*
 * Turns the ID of a distance-unit item into a DistanceUnitTypeProperties built from the item's
 * "Value" and "Conversion Factor" fields, which it reads through the injected database wrapper.
 * Convert looks the item up and reads both fields, and it builds a populated object only when both
 * are non-empty; otherwise it returns the parameterless instance.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.UI.Core.Parameters;
using Aldevel.UI.Components.SearchUiProperties.Exceptions;
using Aldevel.UI.Components.Dependencies;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
  public class DistanceUnitPropertyConverter : ISitecorePropertyConverter
  {
    internal const string DISPLAY_NAME_FIELD_NAME = "Value";
    internal const string CONVERSION_FACTOR_FIELD_NAME = "Conversion Factor";
    private readonly IDatabaseWrapper m_DatabaseWrapper;

    public DistanceUnitPropertyConverter() : this(StaticComponentsServiceFetcher.GetService<IDatabaseWrapper>())
    {
    }

    public DistanceUnitPropertyConverter(IDatabaseWrapper p_DatabaseWrapper)
    {
      Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);

      m_DatabaseWrapper = p_DatabaseWrapper;
    }

    public object Convert(string p_PropertyItemId)
    {
      // This default is the result for a null or empty ID, or when either field is blank.
      IDistanceUnitTypeProperties distanceTypeProperties = new DistanceUnitTypeProperties();

      if (!string.IsNullOrEmpty(p_PropertyItemId))
      {
        var item = m_DatabaseWrapper.GetItem(p_PropertyItemId);
        if (item != null)
        {
          string displayName = item.GetFieldValue(DISPLAY_NAME_FIELD_NAME);
          string conversionFactor = item.GetFieldValue(CONVERSION_FACTOR_FIELD_NAME);

          if (!string.IsNullOrEmpty(displayName) && !string.IsNullOrEmpty(conversionFactor))
          {
            distanceTypeProperties = new DistanceUnitTypeProperties(displayName, ParseConversionFactor(conversionFactor));
          }
        }
        else
        {
          // A non-empty ID that matches no item is an error, unlike an empty ID, which yields the
          // default.
          throw new ItemNotFoundException(p_PropertyItemId);
        }
      }

      return distanceTypeProperties;
    }

    private int? ParseConversionFactor(string p_ConversionFactor)
    {
      int value;
      bool successfullyParsed = int.TryParse(p_ConversionFactor, out value);

      // A factor of "1000" gives 1000, while "1.5" or "abc" fail integer parsing and give null
      // instead of throwing.
      return successfullyParsed ? (int?) value : null;
    }
  }
}
