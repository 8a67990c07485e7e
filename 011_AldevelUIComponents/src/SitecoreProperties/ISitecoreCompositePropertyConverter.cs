using System.Collections.Generic;
using Aldevel.UI.Components.Validation;

namespace Aldevel.UI.Components.SitecoreProperties
{
  /// <summary>
  ///   Transform the value of one or more Sitecore field's value to an appropriate value that will be contained in a
  ///   property of a readable model.<br />
  ///   Every possible Sitecore composite property converter should implement this interface.<br />
  ///   <para>
  ///     <b>Warning</b> ! For this type of converter to be used as the default composite converter for a property type, you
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
  ///       Add a <see cref="SitecoreCompositePropertyConverterAttribute" /> on the converter.
  ///     </item>
  ///     <item>
  ///       In the <see cref="BaseSearchUiComponentExtension.DefinePropertyForReadableModel" /> method, add a new scope
  ///       and attach to it an existing <see cref="ISitecoreCompositePropertyConverter" /> that has the
  ///       <see cref="SitecoreCompositePropertyConverterScopeAttribute" /> attached to it.<br />
  ///       <i>Each existing property converter that already have the same scope will be overridden for the current
  ///         component.</i>
  ///     </item>
  ///   </list>
  /// </summary>
  public interface ISitecoreCompositePropertyConverter
  {
    /// <summary>
    ///   Convert the number of Sitecore fields found to the appropriate .NET object expected for the current property.
    /// </summary>
    /// <param name="p_Values">Sitecore fields and their value contained in the at the UI component's input datasource.</param>
    /// <returns>The value that will be contained and returned in the attached readable model property.</returns>
    object Convert(IDictionary<string, string> p_Values, ISerializationContext p_SerializationContext);
  }
}
