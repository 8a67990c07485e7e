namespace Aldevel.UI.Components.SitecoreProperties
{
  /// <summary>
  ///   Transform the value of a Sitecore field's value to an appropriate value that will be contained in a property of a
  ///   readable model.<br />
  ///   Every possible Sitecore property converter should implement this interface.<br />
  ///   <para>
  ///     <b>Warning</b> ! For this type of converter to be used as the default converter for a property type, you
  ///     must associate it to a new scope when using
  ///     <see cref="BaseSearchUiComponentExtension.DefinePropertyForReadableModel" />.
  ///   </para>
  ///   <br />
  ///   There are multiple way to use this interface :
  ///   <list type="number">
  ///     <item>
  ///       Specify the exact converter to use with the
  ///       <see cref="BaseSearchUiComponentExtension.DefinePropertyForReadableModel" /> method.
  ///     </item>
  ///     <item>
  ///       Add a <see cref="SitecorePropertyConverterAttribute" /> on the converter.
  ///     </item>
  ///     <item>
  ///       In the <see cref="BaseSearchUiComponentExtension.DefinePropertyForReadableModel" /> method, add a new scope
  ///       and attach to it an existing <see cref="ISitecorePropertyConverter" /> that has the
  ///       <see cref="SitecorePropertyConverterScopeAttribute" /> attached to it.<br />
  ///       <i>Each existing property converter that already have the same scope will be overridden for the current
  ///         component.</i>
  ///     </item>
  ///   </list>
  /// </summary>
  public interface ISitecorePropertyConverter
  {
    /// <summary>
    /// Takes the raw text of one Sitecore field and returns the object stored in the readable model
    /// property. Nothing here defines what an empty or missing field gives, so each converter
    /// decides that itself. Without a context it cannot log, so it should choose a value it can
    /// always return for bad input.
    /// </summary>
    object Convert(string p_Property);
  }
}
