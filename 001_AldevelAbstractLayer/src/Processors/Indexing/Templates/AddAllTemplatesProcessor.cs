using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Templates;
using Sitecore.ContentSearch.Utilities;
using System.Linq.Expressions;
using System.Reflection;

namespace Aldevel.AbstractLayer.Processors.Indexing.Templates
{
  /// <summary>
  /// Adds all templates that are available based on the configured index databases.
  /// </summary>
  public class AddAllTemplatesProcessor : IProcessor<AldevelIndexingGetTemplatesArgs>
  {
    #region Variables

    /// <summary>
    /// A logger to log
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// The template manager
    /// </summary>
    private readonly ITemplateManager m_TemplateManager;

    #endregion Variables

    #region Constructors

    /// <summary>
    /// Constructor used by SitecoreContentSearch Abstract Layer. 
    /// <para>
    /// <see cref="AddAllTemplatesProcessor"/> uses <see cref="TemplateManagerWrapper"/> to retrieve all templates. See interface <see cref="ITemplateManager"/> to understand how it works.
    /// </para>
    /// </summary>
    public AddAllTemplatesProcessor() : this(new TemplateManagerWrapper())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AddAllTemplatesProcessor"/> class.
    /// </summary>
    /// <param name="p_TemplateManager">The template manager.</param>
    public AddAllTemplatesProcessor(ITemplateManager p_TemplateManager)
    {
      Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);
      m_TemplateManager = p_TemplateManager;
    }

    #endregion

    /// <summary>
    /// Processes the specified arguments.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    public void Process(AldevelIndexingGetTemplatesArgs p_Args)
    {
      s_Logger.TraceEntering(nameof(Process));
      Precondition.NotNull(p_Args, () => p_Args);

      // Databases that fail the validity check are skipped without any log entry.
      foreach (var l_IndexDatabase in p_Args.IndexDatabases)
      {
        if (l_IndexDatabase.IsDatabaseValid())
        {
          // Templates are added to the existing set without de-duplication here, so a template
          // found in two databases may be added twice.
          m_TemplateManager.GetTemplates(l_IndexDatabase).ForEach(p_Args.Templates.Add);
        }
      }
      s_Logger.TraceExiting(nameof(Process));
    }
  }
}
