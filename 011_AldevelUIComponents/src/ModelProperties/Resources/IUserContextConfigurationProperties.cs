/*
 * Read-only user context settings: a custom key-value context, switches for the context pipeline,
 * country, device and anonymity, and profile state.
 */
using System.Collections.Generic;
using Aldevel.UI.Core.State;

namespace Aldevel.UI.Components.ModelProperties.Resources
{
  public interface IUserContextConfigurationProperties
  {
    IDictionary<string, string> CustomContext { get; }
    bool EnableContextPipeline { get; }
    bool UseCountry { get; }
    bool UseDevice { get; }
    bool UseIsAnonymous { get; }
    SitecoreProfilesState ProfilesState { get; }
  }
}
