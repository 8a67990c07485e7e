/*
 * Decides whether a template referenced by one of the item's fields inherits from an Aldevel
 * template. It reads the field named by FieldName and resolves its value to an item in the item's
 * database. It then loads that item as a template through the template manager and sets
 * InheritsFromAldevel if the template inherits from any ID in AldevelTemplateIDs. It does nothing
 * when an earlier step has already set the flag. It relies on the ID list having been filled
 * before it runs.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Items;
using Aldevel.Framework.Templates;

namespace Aldevel.UI.PipelineProcessors.InheritsFromAldevelTemplate
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ReferencedTemplateInheritsFromAldevel : InheritsFromAldevelTemplateProcessor
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ITemplateManager m_TemplateManager;

    /// <summary>
    /// Set from configuration; names the field whose value identifies the referenced template.
    /// </summary>
    public string FieldName { get; set; }

    public ReferencedTemplateInheritsFromAldevel()
      : this(new TemplateManagerWrapper())
    {
    }

    public ReferencedTemplateInheritsFromAldevel(ITemplateManager p_TemplateManager)
    {
      Precondition.NotNull(p_TemplateManager, () => () => p_TemplateManager);
      m_TemplateManager = p_TemplateManager;
    }

    public override void Process(InheritsFromAldevelTemplateArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => () => p_Args);

      // A true result from an earlier processor is final, so the lookup is skipped.
      if (p_Args.InheritsFromAldevel)
        return;
      var l_ReferencedTemplateguid = p_Args.Item.GetFieldValue(FieldName);
      // An empty field means no referenced template, and the flag is left as it is.
      if (!string.IsNullOrEmpty(l_ReferencedTemplateguid))
      {
        // An unresolvable value is ignored silently, with no warning, unlike a missing template
        // below.
        var l_ReferencedTemplateId = p_Args.Item.Database.GetItem(l_ReferencedTemplateguid);
        if (l_ReferencedTemplateId != null)
        {
          var l_Template = m_TemplateManager.GetTemplate(l_ReferencedTemplateId.ID.Guid.ToString(), l_ReferencedTemplateId.Database);
          if (l_Template != null)
          {
            // Any returns false on an empty ID list, so without seeded IDs the flag becomes false
            // even for an Aldevel-derived template.
            p_Args.InheritsFromAldevel = p_Args.AldevelTemplateIDs.Any(aldevelTemplate => l_Template.InheritsFrom(aldevelTemplate.Guid.ToString()));
          }
          else
          {
            s_Logger.Warn("Cannot find the template with id \"{0}\" in database \"{1}\" through the template manager.", l_ReferencedTemplateId.ID.Guid, l_ReferencedTemplateId.Database.Name);
          }
        }
      }
    }
  }
}
