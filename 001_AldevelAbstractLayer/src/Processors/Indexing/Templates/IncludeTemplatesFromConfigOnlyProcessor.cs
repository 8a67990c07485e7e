using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Templates;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Data;
using Sitecore.Pipelines;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Aldevel.AbstractLayer.Processors.Indexing.Templates
{
  /// <summary>
  /// Only include the templates that are part of the DocumentOption.IncludedTemplates.
  /// <para>Configuration can be set in <see cref="AldevelIndexingGetTemplatesArgs.IndexConfiguration.DocumentOptions"/>.</para>
  /// </summary>
  public class IncludeTemplatesFromConfigOnlyProcessor : IProcessor<AldevelIndexingGetTemplatesArgs>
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
    /// <see cref="IncludeTemplatesFromConfigOnlyProcessor"/> uses <see cref="TemplateManagerWrapper"/> to retrieve all templates. See interface <see cref="ITemplateManager"/> to understand how it works.
    /// </para>
    /// </summary>
    public IncludeTemplatesFromConfigOnlyProcessor() : this(new TemplateManagerWrapper())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IncludeTemplatesFromConfigOnlyProcessor"/> class.
    /// </summary>
    /// <param name="p_TemplateManager">The template manager.</param>
    public IncludeTemplatesFromConfigOnlyProcessor(ITemplateManager p_TemplateManager)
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
      Precondition.NotNull(p_Args.IndexConfiguration.DocumentOptions, "p_Args.IndexConfiguration.DocumentOptions");
      // When includes are configured, only those templates are added and the rest of the pipeline
      // is aborted, so later processors such as excludes do not run.
      if (p_Args.IndexConfiguration.DocumentOptions.HasIncludedTemplates)
      {
        var includedTemplateIds = GetIncludedTemplateIds(p_Args.IndexConfiguration.DocumentOptions.IncludedTemplates);
        GetTemplates(includedTemplateIds, p_Args.IndexDatabases).ForEach(p_Args.Templates.Add);
        p_Args.AbortPipeline();
      }
      s_Logger.TraceExiting(nameof(Process));
    }

    #region Private methods

    /// <summary>
    /// Gets the include template ids from configuration.
    /// </summary>
    /// <param name="p_IncludedTemplateIds">The included template ids.</param>
    /// <returns>Templates to be included.</returns>
    private IEnumerable<ID> GetIncludedTemplateIds(IEnumerable<string> p_IncludedTemplateIds)
    {
      return p_IncludedTemplateIds.Select(value => new ID(value));
    }

    /// <summary>
    /// Gets the template for the specified includede template ids.
    /// </summary>
    /// <param name="p_IncludedTemplateIds">The included template ids.</param>
    /// <param name="p_IndexDatabases">The index databases.</param>
    /// <returns>The template found with the specified included templates ids.</returns>
    private IEnumerable<ITemplate> GetTemplates(IEnumerable<ID> p_IncludedTemplateIds, IEnumerable<IDatabaseWrapper> p_IndexDatabases)
    {
      foreach (var templateId in p_IncludedTemplateIds)
      {
        // The first database that has the template wins, so each configured id adds at most one
        // template; an id found in no database is silently skipped.
        foreach (var l_IndexDatabase in p_IndexDatabases)
        {
          var template = m_TemplateManager.GetTemplate(templateId.ToString(), l_IndexDatabase);
          if (template != null)
          {
            yield return template;
            break;
          }
        }
      }
    }
    #endregion Private methods
  }
}
