/*
 * Lists the external content a scope draws on, read from Sitecore and sent to the search UI with a
 * prefix. Both properties go through DisableIfExternalContentNotInLicenseModifier as their
 * property modifier.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SitecoreProperties.PropertyModifier;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;
using System;
using System.Collections.Generic;

namespace Aldevel.UI.Components.ModelProperties.Scopes
{
  public class ExternalContentProperties : IModelProperties, IReadableModel, IWritableModel
  {
    /// <summary>
    /// This property is marked obsolete. ExternalContentCollectionsPropertyConverter turns its
    /// field into a list, while Sources takes its field with no converter.
    /// </summary>
    [SitecoreProperty("ExternalContentCollections", PropertyConverter = typeof(ExternalContentCollectionsPropertyConverter), PropertyModifier = typeof(DisableIfExternalContentNotInLicenseModifier))]
    [SearchUiProperty(Prefix = true)]
    [Obsolete("Aldevel for Sitecore does not support collections anymore.")]
    public IEnumerable<string> Collections { get; set; }

    [SitecoreProperty("ExternalContentSources", PropertyModifier = typeof(DisableIfExternalContentNotInLicenseModifier))]
    [SearchUiProperty(Prefix = true)]
    public IEnumerable<string> Sources { get; set; }
  }
}
