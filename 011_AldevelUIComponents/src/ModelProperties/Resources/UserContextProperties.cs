/*
 * Holds one string dictionary of user context, filled from the UserContext Sitecore field through
 * UserContextDictionaryPropertiesConverter and not tagged for the search UI.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SearchUiProperties;
using System.Collections.Generic;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;

namespace Aldevel.UI.Components.ModelProperties.Resources
{
  public class UserContextProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("UserContext", PropertyConverter = typeof(UserContextDictionaryPropertiesConverter))]
    public IDictionary<string, string> UserContext { get; set; }
  }
}
