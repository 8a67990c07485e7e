/*
 * Seeds the inherits-from-Aldevel pipeline with every ID in
 * SitecoreIDs.Templates.AldevelTemplates. It converts each ID to a Sitecore ID and adds it to
 * AldevelTemplateIDs only if it is not already there. Later processors can then test templates
 * against this list.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Globalization;

namespace Aldevel.UI.PipelineProcessors.InheritsFromAldevelTemplate
{
  /// <summary>
  /// Add all the Aldevel related ids in the arguments.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class GetAldevelTemplates : InheritsFromAldevelTemplateProcessor
  {
    public override void Process(InheritsFromAldevelTemplateArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => () => p_Args);

      // The Select is deferred, so IDs are created as the loop enumerates them.
      var l_IDs = SitecoreIDs.Templates.AldevelTemplates.Select(item => new ID(item));

      foreach (var l_ID in l_IDs)
      {
        // Skips IDs already in the list, so running this twice leaves no duplicates.
        if (p_Args.AldevelTemplateIDs.Contains(l_ID) == false)
        {
          p_Args.AldevelTemplateIDs.Add(l_ID);
        }
      }
    }
  }
}
