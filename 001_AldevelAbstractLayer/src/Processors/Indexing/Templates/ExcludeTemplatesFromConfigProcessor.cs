using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Templates;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Data;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Aldevel.AbstractLayer.Processors.Indexing.Templates
{
  /// <summary>
  /// Removes templates that are in the configuration (DocumentOption.ExcludedTemplates) into the config.
  /// <para>The configuration is retrieved from <see cref="AldevelIndexingGetTemplatesArgs.IndexConfiguration.DocumentOptions"/>.</para>
  /// </summary>
  public class ExcludeTemplatesFromConfigProcessor : IProcessor<AldevelIndexingGetTemplatesArgs>
  {
    #region Variables

    /// <summary>
    /// A logger to log
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    #endregion Variables

    #region Public methods

    /// <summary>
    /// Processes the specified arguments.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    public void Process(AldevelIndexingGetTemplatesArgs p_Args)
    {
      s_Logger.TraceEntering(nameof(Process));
      Precondition.NotNull(p_Args, () => p_Args);
      // Only DocumentOptions is checked; a null IndexConfiguration would still throw when it is
      // dereferenced.
      Precondition.NotNull(p_Args.IndexConfiguration.DocumentOptions, "p_Args.IndexConfiguration.DocumentOptions");

      if (p_Args.IndexConfiguration.DocumentOptions.HasExcludedTemplates)
      {
        // The templates are copied to an array first because the collection is cleared before the
        // lazy filter runs.
        var allTemplates = p_Args.Templates.ToArray();
        var excludedTemplatesId = GetExcludedTemplateIds(p_Args.IndexConfiguration.DocumentOptions.ExcludedTemplates);
        var remainingTemplates = GetRemainingTemplates(allTemplates, excludedTemplatesId);
        p_Args.Templates.Clear();
        // The filtered set replaces the original, keeping the original order.
        remainingTemplates.ForEach(p_Args.Templates.Add);
      }
      s_Logger.TraceExiting(nameof(Process));
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Gets all templates except templates to be excluded.
    /// </summary>
    /// <param name="p_AllTemplates">All templates.</param>
    /// <param name="p_ExcludedTemplates">The excluded templates.</param>
    /// <returns>All templates except excluded templates</returns>
    private IEnumerable<ITemplate> GetRemainingTemplates(IEnumerable<ITemplate> p_AllTemplates, IEnumerable<ID> p_ExcludedTemplates)
    {
      // The exclusion list is re-enumerated, and its ID values rebuilt, for every template; an
      // invalid ID string fails only when the list is first enumerated.
      foreach (var template in p_AllTemplates)
      {
        if (!p_ExcludedTemplates.Contains(new ID(template.ID)))
        {
          yield return template;
        }
      }
    }

    /// <summary>
    /// Gets a enumerable of string ids and returns an enumerable of id.
    /// </summary>
    /// <param name="p_ExcludedTemplates">The excluded templates.</param>
    /// <returns>The ids of the templates configured to be excluded</returns>
    private IEnumerable<ID> GetExcludedTemplateIds(IEnumerable<string> p_ExcludedTemplates)
    {
      return p_ExcludedTemplates.Select(value => new ID(value));
    }

    #endregion Private methods
  }
}
