/*
 * Expands Sitecore master variables in the pipeline's text for the current item. It obtains a
 * MasterVariablesReplacer from the Sitecore factory once, at construction. Each Process call then
 * passes the text and the current item's underlying Sitecore item to that replacer and stores the
 * result back into Value.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Sitecore.Data;

namespace Aldevel.UI.PipelineProcessors.ResolveTextWithTokens
{
  /// <summary>The master variables tokens processor.</summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class MasterVariablesTokensProcessor : IProcessor<TextWithTokensPipelineArgs>
  {
    #region Static Members

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    /// <summary>
    /// Held for the processor's lifetime, so every call reuses the same replacer instance.
    /// </summary>
    private readonly MasterVariablesReplacer m_MasterVariablesReplacer;

    public MasterVariablesTokensProcessor()
      : this(new SitecoreFactoryWrapper())
    {
    }

    /// <summary>
    /// Only the factory is null-checked; the replacer it returns is stored as is.
    /// </summary>
    public MasterVariablesTokensProcessor(ISitecoreFactory p_SitecoreFactory)
    {
      Precondition.NotNull(p_SitecoreFactory, () => () => p_SitecoreFactory);

      m_MasterVariablesReplacer = p_SitecoreFactory.GetMasterVariablesReplacer();
    }

    /// <summary>
    /// Process the arguments.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    public void Process(TextWithTokensPipelineArgs p_Args)
    {
      s_Logger.TraceEntering("Process");
      Precondition.NotNull(p_Args, () => () => p_Args);

      // The replacer works on the raw Sitecore item, so the wrapped item's SitecoreItem is passed.
      p_Args.Value = m_MasterVariablesReplacer.Replace(p_Args.Value, p_Args.CurrentItem.SitecoreItem);

      s_Logger.TraceExiting("Process");
    }
  }
}
