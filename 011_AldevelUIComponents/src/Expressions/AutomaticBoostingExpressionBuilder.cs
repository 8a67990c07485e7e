using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using static Aldevel.UI.Core.ServiceLocator.StaticServiceRegistrer;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Fields;
using Aldevel.UI.Core.Analytics;
using Aldevel.UI.Core.Expressions;
using Aldevel.UI.Core.State;

namespace Aldevel.UI.Components.Expressions
{
  /// <summary>
  /// Automatically adapt SearchResult according to the searching user by putting more weight on terms similar to what the user is usually looking for.
  /// </summary>
  public class AutomaticBoostingExpressionBuilder : IAutomaticBoostingExpressionBuilder
  {
    private readonly IFieldNameTranslator m_FieldNameTranslator;
    /// <summary>
    /// Expressions build up across AddProfiles calls and are never cleared, so an instance is meant
    /// for one query.
    /// </summary>
    private readonly List<TextualRankingExpression> m_RankingExpressions;

    public AutomaticBoostingExpressionBuilder()
    : this(
      GetService<IFieldNameTranslator>())
    {
    }

    internal AutomaticBoostingExpressionBuilder(IFieldNameTranslator p_FieldNameTranslator)
    {
      Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);

      m_FieldNameTranslator = p_FieldNameTranslator;
      m_RankingExpressions = new List<TextualRankingExpression>();
    }

    /// <summary>
    /// Adds the automatic boosting profiles to the ranking scope. 
    /// </summary>
    /// <param name="p_Profiles">The profiles to be added.</param>
    /// <param name="p_TrackerFacade">The analytics tracker.</param>
    public IAutomaticBoostingExpressionBuilder AddProfiles(IEnumerable<ProfileState> p_Profiles, ITrackerFacade p_TrackerFacade)
    {
      Precondition.NotNull(p_Profiles, () => p_Profiles);
      Precondition.NotNull(p_TrackerFacade, () => p_TrackerFacade);

      // The tracker produces the expression strings from the profiles, and each one is wrapped and
      // added in the order it comes.
      p_TrackerFacade.GenerateAutomaticBoostingExpressions(m_FieldNameTranslator, p_Profiles).Select(ParseRankingExpression).ForEach(m_RankingExpressions.Add);
      return this;
    }

    /// <summary>
    /// Builds the automatic boosting expressions from the added profiles.
    /// </summary>
    public RankingScope BuildExpression()
    {
      // The internal list itself is handed out, not a copy, so later AddProfiles calls also change
      // scopes that were built earlier.
      return new RankingScope
      {
        TextualRankingExpressions = m_RankingExpressions
      };
    }

    /// <summary>
    /// Parse the textual ranking expression to an object with named parameters. 
    /// </summary>
    /// <param name="p_TextualRankingFunction">The ranking function to parse.</param>
    private TextualRankingExpression ParseRankingExpression(string p_TextualRankingFunction)
    {
      return new TextualRankingExpression
      {
        Expression = p_TextualRankingFunction
      };
    }
  }
}
