namespace Aldevel.SearchProvider.Applications
{
  using System.Linq;

  public abstract partial class BaseVerifier
  {
    /// <summary>
    /// Whether the error details name one of the messages in <see cref="StateVerifierConstants.ServerUnavailableErrorMessages"/>.
    /// </summary>
    protected static bool IsIndexingServerNotAvailableException(string p_ErrorDetails)
    {
      return ContainsAny(p_ErrorDetails, StateVerifierConstants.ServerUnavailableErrorMessages);
    }

    /// <summary>
    /// Whether the error details name one of the messages in <see cref="StateVerifierConstants.SecurityProviderNotReadyErrorMessages"/>.
    /// </summary>
    protected static bool IsSecurityProviderNotReadyException(string p_ErrorDetails)
    {
      return ContainsAny(p_ErrorDetails, StateVerifierConstants.SecurityProviderNotReadyErrorMessages);
    }

    private static bool ContainsAny(string p_ErrorDetails, System.Collections.Generic.IEnumerable<string> p_Messages)
    {
      return p_ErrorDetails != null && p_Messages.Any(p_ErrorDetails.Contains);
    }
  }
}
