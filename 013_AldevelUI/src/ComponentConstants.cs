using System;

namespace Aldevel.UI
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class ComponentConstants
  {
    /// <summary>
    /// These are the camelCase forms of facet settings whose item field names are in
    /// AldevelFieldNames, for example FacetEnableSettingsFacetState and enableSettingsFacetState.
    /// </summary>
    public const string ALLOWED_VALUES_FACET_PROPERTY_NAME =
      "allowedValues";

    public const string ENABLE_SETTINGS_FACET_STATE_FACET_PROPERTY_NAME =
      "enableSettingsFacetState";

    public const string SEARCH_DELAY_FACET_PROPERTY_NAME =
      "facetSearchDelay";

    public const string SEARCH_IGNORE_ACCENTS_FACET_PROPERTY_NAME =
      "facetSearchIgnoreAccents";

    public const string PRESERVE_POSITION_FACET_PROPERTY_NAME =
      "preservePosition";

    public const string VALUE_CAPTION_PROPERTY_NAME =
      "valueCaption";
  }
}
