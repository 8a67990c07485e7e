/*
 * Holds user-facing messages for two verifier failure states, and for each state a fixed list of
 * error texts. The lists are assigned once, in the static constructor.
 */
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Applications
{
  public static class StateVerifierConstants
  {
    #region Constants

    public const string SECURITY_PROVIDER_NOT_READY_VERIFIER_MESSAGE = "The security provider has not been registered. To fix the issue, synchronize your identities. In the Aldevel Command Center, go to the Security section /aldevel/command-center/index.html#security and click on the Synchronize button under Synchronize identities.";
    public const string SERVER_UNAVAILABLE_VERIFIER_MESSAGE = "The index server is not available.";

    #endregion

    #region Properties

    /// <summary>
    /// Two entries: an exception type name and a server error text.
    /// </summary>
    public static IEnumerable<string> SecurityProviderNotReadyErrorMessages { get; private set; }

    /// <summary>
    /// Also two entries, for the case where the server is unavailable.
    /// </summary>
    public static IEnumerable<string> ServerUnavailableErrorMessages { get; private set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Runs once, before the class is first used, so neither list is null when read.
    /// </summary>
    static StateVerifierConstants()
    {
      SecurityProviderNotReadyErrorMessages = new[]
                                              {
                                                "SecurityProviderNotRegisteredException",
                                                "CES::SearchServerException: The security provider is not valid"
                                              };
      ServerUnavailableErrorMessages = new[]
                                       {
                                         "ServerUnavailableException",
                                         "Call returned SOAP fault UnknownService: AldevelSearchService"
                                       };
    }

    #endregion
  }
}
