/*
 * Base for component verifiers: subclasses list their test names and run their checks, each
 * wrapped in VerifyComponent. VerifyComponent turns any thrown exception into a failure response
 * for that component instead of letting it escape.
 */
namespace Aldevel.SearchProvider.Applications
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Log;

  public abstract partial class BaseVerifier
  {
    private const string ERROR_MESSAGE = "StateVerifier has encountered an error while verifying the component \"{0}\".";

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    protected const string SUCCESS_MESSAGE = "Up and running";
    protected const string FAILURE_MESSAGE = "In error";

    /// <summary>
    /// Pairs each test name with a passing response; Select is deferred, so GetTestNames runs only
    /// when the result is enumerated.
    /// </summary>
    public IEnumerable<VerificationResponse> GetDefaultTestStates()
    {
      return this.GetTestNames().Select(name => new VerificationResponse(name, true));
    }

    public abstract IEnumerable<VerificationResponse> GetTestResults();

    public abstract IEnumerable<string> GetTestNames();

    protected VerificationResponse VerifyComponent(Func<VerificationResponse> p_VerifyMethod, string p_ComponentName)
    {
      Precondition.NotEmpty(p_ComponentName, () => p_ComponentName);
      Precondition.NotNull(p_VerifyMethod, () => p_VerifyMethod);

      try
      {
        return p_VerifyMethod.Invoke();
      }
      catch (StateVerifierException e)
      {
        // A StateVerifierException supplies its own details, while any other exception contributes
        // its full ToString text, with type, message and stack trace; both are logged under the
        // component name first.
        s_Logger.Error(string.Format(ERROR_MESSAGE, p_ComponentName), e);
        return new VerificationResponse(VerificationResponseStatus.Failure, e.Message, e.Details, p_ComponentName);
      }
      catch (System.Exception e)
      {
        s_Logger.Error(string.Format(ERROR_MESSAGE, p_ComponentName), e);
        return new VerificationResponse(VerificationResponseStatus.Failure, e.Message, e.ToString(), p_ComponentName);
      }
    }
  }
}
