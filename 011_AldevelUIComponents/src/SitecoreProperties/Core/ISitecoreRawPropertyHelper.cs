using System;
using System.Collections.Generic;
using Aldevel.UI.Components.Validation;

namespace Aldevel.UI.Components.SitecoreProperties.Core
{
  /// <summary>
  ///   Transform the value of one or more Sitecore field's value to an appropriate readable model property value.
  /// </summary>
  public interface ISitecoreRawPropertyHelper
  {
    /// <summary>
    ///   Convert the value of the number of Sitecore fields from component's input datasource to the appropriate .NET object
    ///   expected for the current property.<br />
    ///   All results will first pass in this method to get their final value for the readable model.
    /// </summary>
    /// <param name="p_Type">Type of the current property.</param>
    /// <param name="p_SitecorePropertyAttribute">
    ///   Sitecore property's attribute. See
    ///   <see cref="SitecorePropertyUsedAttribute" />, <see cref="CompositeSitecorePropertyAttribute" /> and
    ///   <see cref="ContextualSitecorePropertyAttribute" />.
    /// </param>
    /// <param name="p_Properties">Sitecore fields and their value contained in the component's input datasource.</param>
    /// <returns>The value that will be contained and returned in the attached readable model property.</returns>
    object GetValueFromProperty(Type p_Type, SitecorePropertyAttribute p_SitecorePropertyAttribute,
      IDictionary<string, string> p_Properties, ISerializationContext p_SerializationContext);
  }
}
