using Aldevel.Framework.CNL;
using Sitecore.Jobs.AsyncUI;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Represents a message used to execute javascript code in the context of Sitecore.Jobs.AsyncUI
  /// </summary>
  public class EvalMessage : IMessage
  {
    private readonly ISitecoreContext m_Context;
    private readonly string m_JavaScriptCode;

    /// <summary>
    /// Constructs an EvalMessage
    /// </summary>
    /// <param name="p_JavaScriptCode">Javascript code to execute</param>
    public EvalMessage(string p_JavaScriptCode)
      : this(p_JavaScriptCode, new SitecoreContextWrapper())
    {
    }

    /// <summary>
    /// Constructs an EvalMessage
    /// </summary>
    /// <param name="p_JavaScriptCode">Javascript code to execute</param>
    /// <param name="p_Context">The Sitecore context the EvalMessage is executed within</param>
    public EvalMessage(string p_JavaScriptCode, ISitecoreContext p_Context)
    {
      // Empty code is rejected here, where the error points to the caller instead of failing later
      // on the client.
      Precondition.NotEmpty(p_JavaScriptCode, () => p_JavaScriptCode);
      Precondition.NotNull(p_Context, () => p_Context);

      m_JavaScriptCode = p_JavaScriptCode;
      m_Context = p_Context;
    }

    /// <summary>
    /// Execute the javascript code
    /// </summary>
    public void Execute()
    {
      // Context is read at execution, not at construction, so the message uses whichever client
      // page is current when it runs.
      m_Context.ClientPage.ClientResponse.Eval(m_JavaScriptCode);
    }
  }
}
