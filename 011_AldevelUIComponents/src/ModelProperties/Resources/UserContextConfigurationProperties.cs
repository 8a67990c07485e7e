/*
 * Carries user-context configuration read from Sitecore fields: a custom name/value map, a switch
 * for the context pipeline, flags for the country, device and anonymous facts, and a profile
 * state. No property here is tagged with SearchUiProperty, so none of these values is exposed to
 * the search UI by attribute.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.ModelProperties.Resources;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Core.State;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;
using System.Collections.Generic;

namespace Aldevel.UI.Components.ModelProperties.Resources
{
  public class UserContextConfigurationProperties : IModelProperties, IReadableModel, IWritableModel, IUserContextConfigurationProperties
  {
    /// <summary>
    /// NameValuePropertyConverter turns the stored field into a string dictionary.
    /// </summary>
    [SitecoreProperty("CustomContext", PropertyConverter = typeof(NameValuePropertyConverter))]
    public IDictionary<string, string> CustomContext { get; set; }

    [SitecoreProperty("EnableContextPipeline")]
    public bool EnableContextPipeline { get; set; }

    [SitecoreProperty("UseCountry")]
    public bool UseCountry { get; set; }

    [SitecoreProperty("UseDevice")]
    public bool UseDevice { get; set; }

    [SitecoreProperty("UseIsAnonymous")]
    public bool UseIsAnonymous { get; set; }

    /// <summary>
    /// The UseProfileCards field maps to a differently named property, which ObjectStateConverter
    /// turns into a SitecoreProfilesState object.
    /// </summary>
    [SitecoreProperty("UseProfileCards", PropertyConverter = typeof(ObjectStateConverter<SitecoreProfilesState>))]
    public SitecoreProfilesState ProfilesState { get; set; }
  }
}
