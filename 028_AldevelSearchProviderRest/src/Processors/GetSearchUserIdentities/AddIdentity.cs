/*
 * Pipeline step that appends one identity whose name, type and security provider come from
 * configurable string properties. The type text is parsed case-insensitively into IdentityType. If
 * parsing fails, or the name or provider is null or empty, nothing is added and a warning is
 * logged on that call.
 */
using System.Diagnostics.CodeAnalysis;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Security;
using Aldevel.SearchProvider.Rest.Pipelines;

namespace Aldevel.SearchProvider.Rest.Processors.GetSearchUserIdentities
{
  public class AddIdentity : IProcessor<GetSearchUserIdentitiesArgs>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public string IdentityName { get; set; }
    public string IdentityType { get; set; }
    public string SecurityProviderName { get; set; }

    public void Process(GetSearchUserIdentitiesArgs p_Args)
    {
      Aldevel.Framework.Security.IdentityType type;
      // Parsing runs first so that type is assigned before use, and the && skips the validity
      // check when parsing fails. For example, IdentityType "role" parses to IdentityType.Role.
      if (TryParseIdentityType(out type) && IsProcessorConfigurationValid())
      {
        p_Args.Identities.Add(new Identity
          {
            Name = IdentityName,
            SecurityProviderName = SecurityProviderName,
            Type = type
          }
        );
      }
      else
      {
        s_Logger.Warn("The processor configuration is invalid. Make sure that \"IdentityName\", \"IdentityType\" and \"SecurityProviderName\" are set properly.");
      }
    }

    private bool TryParseIdentityType(out Aldevel.Framework.Security.IdentityType p_Type)
    {
      // A null or unrecognised IdentityType string makes TryParse return false.
      return System.Enum.TryParse(IdentityType, true, out p_Type);
    }

    private bool IsProcessorConfigurationValid()
    {
      return !string.IsNullOrEmpty(IdentityName) && !string.IsNullOrEmpty(SecurityProviderName);
    }
  }
}
