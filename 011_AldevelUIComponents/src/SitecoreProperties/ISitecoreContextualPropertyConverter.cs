using Aldevel.UI.Components.Validation;

namespace Aldevel.UI.Components.SitecoreProperties
{
  /// <summary>
  ///   Transform the value of a Sitecore field's value to an appropriate value that will be contained in a property of a
  ///   readable model.<br />
  ///   Every possible Sitecore contextual property converter should implement this interface.<br />
  ///   <para>
  ///     <b>Warning</b> ! For this type of converter to be used as the default contextual converter for a property type,
  ///     you
  ///     must associate a new scope to it when using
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
  ///       Add a <see cref="SitecoreContextualPropertyConverterAttribute" /> on the converter.
  ///     </item>
  ///     <item>
  ///       In the <see cref="BaseSearchUiComponentExtension.DefinePropertyForReadableModel" /> method, add a new scope
  ///       and attach to it an existing <see cref="ISitecoreContextualPropertyConverter" /> that has the
  ///       <see cref="SitecoreContextualPropertyConverterScopeAttribute" /> attached to it.<br />
  ///       <i>Each existing property converter that already have the same scope will be overridden for the current
  ///         component.</i>
  ///     </item>
  ///   </list>
  /// </summary>
  public interface ISitecoreContextualPropertyConverter
  {
    /// <summary>
    /// Same contract as the plain property converter, but it also receives the serialization
    /// context, so a conversion can log warnings or create child contexts while it reads the field
    /// value. Use this when a failed or partial conversion should be reported rather than silently
    /// returned. The returned object is stored as is in the readable model property, so it must
    /// already be of that property's type.
    /// </summary>
    object Convert(string p_Property, ISerializationContext p_SerializationContext);
  }
}
