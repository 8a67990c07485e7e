/*
 * Contract producing a user context string dictionary from user context configuration properties
 * within a serialization context.
 */
using Aldevel.UI.Components.ModelProperties.Resources;
using Aldevel.UI.Components.Validation;
using System.Collections.Generic;

namespace Aldevel.UI.Components.Helpers
{
  public interface IUserContextGenerator
  {
    IDictionary<string, string> GenerateUserContext(IUserContextConfigurationProperties p_UserContextConfiguration, ISerializationContext p_SerializationContext);
  }
}
