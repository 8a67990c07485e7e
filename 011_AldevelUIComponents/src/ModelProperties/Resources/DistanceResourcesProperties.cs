/*
 * Holds the distance settings of a component. Properties tagged with SitecoreProperty are filled
 * from the named Sitecore fields, through a converter where one is given. Properties tagged with
 * SearchUiProperty are exposed to the search UI. The unit is stored as one object, and two
 * read-only properties flatten its display name and conversion factor so that each can be tagged
 * on its own.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Core.Parameters;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;

namespace Aldevel.UI.Components.ModelProperties.Resources
{
  public class DistanceResourcesProperties : IModelProperties, IReadableModel, IWritableModel
  {
    /// <summary>
    /// The three field-name properties share the fieldTranslator prebind and FieldNameSerializer,
    /// so all three are emitted the same way.
    /// </summary>
    [SitecoreProperty("DistanceField", PropertyConverter = typeof(ItemIdToItemMappingValuePropertyConverter<string>))]
    [SearchUiProperty(Prebind = "fieldTranslator", PropertySerializer = typeof(FieldNameSerializer))]
    public string DistanceField { get; set; }

    [SitecoreProperty("LatitudeField")]
    [SearchUiProperty(Prebind = "fieldTranslator", PropertySerializer = typeof(FieldNameSerializer))]
    public string LatitudeField { get; set; }

    [SitecoreProperty("LongitudeField")]
    [SearchUiProperty(Prebind = "fieldTranslator", PropertySerializer = typeof(FieldNameSerializer))]
    public string LongitudeField { get; set; }

    [SitecoreProperty("UnitType", PropertyConverter = typeof(DistanceUnitPropertyConverter))]
    public IDistanceUnitTypeProperties UnitTypeTypeProperties { get; set; }

    /// <summary>
    /// UnitDisplayName and UnitConversionFactor both return null when UnitTypeTypeProperties is
    /// null. The UI then gets no value rather than an exception or a zero factor.
    /// </summary>
    [SearchUiProperty]
    public string UnitDisplayName => UnitTypeTypeProperties != null ? UnitTypeTypeProperties.DisplayName : null;

    [SearchUiProperty]
    public int? UnitConversionFactor => UnitTypeTypeProperties != null ? UnitTypeTypeProperties.ConversionFactor : default(int?);

    [SitecoreProperty("TriggerNewQueryOnNewPosition")]
    [SearchUiProperty]
    public bool? TriggerNewQueryOnNewPosition { get; set; }

    [SitecoreProperty("CancelQueryUntilPositionResolved")]
    [SearchUiProperty]
    public bool? CancelQueryUntilPositionResolved { get; set; }
  }
}
