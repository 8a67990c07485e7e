/*
 * Parses a rules property value into a sequence of AldevelRule objects for the Sitecore rule
 * context. Convert hands non-empty values, together with the injected database wrapper, to the
 * rules helper, and returns an empty sequence otherwise.
 */
using Aldevel.UI.Core.Rules;
using Aldevel.Framework.Databases;
using Aldevel.UI.Core.ServiceLocator;
using Aldevel.UI.Core.Helpers;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
  public class RulePropertyConverter : ISitecorePropertyConverter
  {
    private readonly IDatabaseWrapper m_DatabaseWrapper;
    private readonly IRulesHelper m_RulesHelper;

    public RulePropertyConverter() : this(StaticServiceRegistrer.GetService<IDatabaseWrapper>(),
                                          StaticServiceRegistrer.GetService<IRulesHelper>())
    {
    }

    internal RulePropertyConverter(IDatabaseWrapper p_DatabaseWrapper, IRulesHelper p_RulesHelper)
    {
      Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);
      Precondition.NotNull(p_RulesHelper, () => p_RulesHelper);

      m_DatabaseWrapper = p_DatabaseWrapper;
      m_RulesHelper = p_RulesHelper;
    }

    public object Convert(string p_Property)
    {
      // Callers get an empty sequence rather than null when the property is blank.
      IEnumerable<AldevelRule<Sitecore.Rules.RuleContext>> returnValue = Enumerable.Empty<AldevelRule<Sitecore.Rules.RuleContext>>();

      if (!string.IsNullOrEmpty(p_Property)) 
      {
        // The helper's result is returned as is, with no null check.
        returnValue = m_RulesHelper.ParseRules(m_DatabaseWrapper, p_Property);
      }

      return returnValue;
    }
  }
}
