/*
 * Converts a supported rule condition into the same-named condition class under
 * Aldevel.UI.Rules.Conditions by copying its settings. MapCondition uses the reflection factory to
 * look up a non-public DoMapCondition overload whose parameter type matches the runtime type of
 * the given condition, then invokes it. Each overload creates the matching condition and copies
 * the properties across unchanged. A type with no matching overload is logged as a warning and
 * returned inside a NotSupportedConditionWrapper instead of causing a failure. To support another
 * condition type, add a further private DoMapCondition overload that takes that exact type.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.Core.Rules.Conditions.Analytics;
using Aldevel.UI.Core.Rules.Conditions.Items;
using Aldevel.UI.Rules.Conditions.Wrappers;
using Aldevel.UI.Core.Rules.Conditions;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace Aldevel.UI.Rules
{
  /// <summary>
  ///   An implementation of ILegacyConditionMapper that maps all existing conditions into their legacy counterpart.
  /// </summary>
  /// <typeparam name="TContext">The context in which this implementation can operate.</typeparam>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class LegacyConditionMapper<TContext> : ILegacyConditionMapper<TContext> where TContext : RuleContext
  {
    /// <summary>
    /// The internal constructor allows the reflection factory to be replaced. A null factory is
    /// rejected by Precondition.NotNull.
    /// </summary>
    internal LegacyConditionMapper(IAldevelReflectionFactory p_ReflectionFactory)
    {
      Precondition.NotNull(p_ReflectionFactory, () => p_ReflectionFactory);

      m_ReflectionFactory = p_ReflectionFactory;
    }

    /// <summary>
    ///   Constructor.
    /// </summary>
    public LegacyConditionMapper() : this(new AldevelReflectionFactory())
    {
    }

    /// <summary>
    ///   <para />
    ///   Calls the implementation method corresponding to the type of the currently mapped condition.
    /// </summary>
    public IAldevelCondition<TContext> MapCondition(RuleCondition<TContext> p_Condition)
    {
      Precondition.NotNull(p_Condition, () => p_Condition);

      // The lookup uses the runtime type of the argument, not its static type, and searches the
      // closed generic type, so TContext is already substituted in every overload's signature.
      MethodInfo method = m_ReflectionFactory.GetNonPublicMethod(GetType(), "DoMapCondition", new[] { p_Condition.GetType() });

      // A null result means no overload accepts this exact condition type.
      if (method == null)
      {
        m_Logger.Warn(string.Format(CultureInfo.InvariantCulture, "The condition of type \"{0}\" cannot be mapped to a legacy condition. The condition will be omitted.", p_Condition.GetType().FullName));

#pragma warning disable 618
        // Callers get a wrapper around the original condition rather than null for an unmapped
        // type.
        return new NotSupportedConditionWrapper<TContext>(p_Condition);
#pragma warning restore 618
      }

      // Every overload returns IAldevelCondition<TContext>, so the cast holds. An exception thrown
      // inside an overload reaches the caller wrapped in a TargetInvocationException.
      return (IAldevelCondition<TContext>)method.Invoke(this, new object[] { p_Condition });
    }

#pragma warning disable 618

    #region Analytics conditions

    /// <summary>
    /// The analytics overloads copy profile and pattern identifiers as they are, so both condition
    /// types must use the same identifiers.
    /// </summary>
    private IAldevelCondition<TContext> DoMapCondition(PatternCardCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.Analytics.PatternCardCondition<TContext>
      {
        PatternName = p_Condition.PatternName,
        ProfileCardID = p_Condition.ProfileCardID,
        ProfileName = p_Condition.ProfileName
      };
    }

    private IAldevelCondition<TContext> DoMapCondition(ProfileCardCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.Analytics.ProfileCardCondition<TContext> { ProfileCardID = p_Condition.ProfileCardID };
    }

    /// <summary>
    /// The operator ID is copied unchanged, so it must carry the same meaning in the source type
    /// and the target type.
    /// </summary>
    private IAldevelCondition<TContext> DoMapCondition(ProfileKeyCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.Analytics.ProfileKeyCondition<TContext> { FieldName = p_Condition.FieldName, OperatorId = p_Condition.OperatorId, ProfileKeyID = p_Condition.ProfileKeyID, Value = p_Condition.Value };
    }

    #endregion

    #region Item condition

    /// <summary>
    /// The item overloads copy only item, template or field identifiers, along with the operator
    /// and value where the condition has them.
    /// </summary>
    private IAldevelCondition<TContext> DoMapCondition(ItemIdCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.Items.ItemIdCondition<TContext> { FieldName = p_Condition.FieldName, OperatorId = p_Condition.OperatorId, Value = p_Condition.Value };
    }

    private IAldevelCondition<TContext> DoMapCondition(SpecificItemCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.Items.SpecificItemCondition<TContext> { ItemId = p_Condition.ItemId };
    }

    private IAldevelCondition<TContext> DoMapCondition(WhenTemplateIsExactlyCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.Items.WhenTemplateIsExactlyCondition<TContext> { TemplateId = p_Condition.TemplateId };
    }

    private IAldevelCondition<TContext> DoMapCondition(WhenIsChildOfCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.Items.WhenIsChildOfCondition<TContext> { ItemId = p_Condition.ItemId };
    }

    private IAldevelCondition<TContext> DoMapCondition(WhenIsFirstLevelChildOfCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.Items.WhenIsFirstLevelChildOfCondition<TContext> { ItemId = p_Condition.ItemId };
    }

    #endregion

    #region Standard condition

    /// <summary>
    /// Only the raw FirstValue and SecondValue strings are copied. The new date condition parses
    /// and orders them into bounds the first time they are read.
    /// </summary>
    private IAldevelCondition<TContext> DoMapCondition(BinaryDateFieldCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.BinaryDateFieldCondition<TContext> { FieldName = p_Condition.FieldName, FirstValue = p_Condition.FirstValue, OperatorId = p_Condition.OperatorId, SecondValue = p_Condition.SecondValue };
    }

    private IAldevelCondition<TContext> DoMapCondition(BinaryNumericalFieldCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.BinaryNumericalFieldCondition<TContext> { FieldName = p_Condition.FieldName, FirstValue = p_Condition.FirstValue, OperatorId = p_Condition.OperatorId, SecondValue = p_Condition.SecondValue };
    }

    private IAldevelCondition<TContext> DoMapCondition(DateFieldCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.DateFieldCondition<TContext> { FieldName = p_Condition.FieldName, OperatorId = p_Condition.OperatorId, Value = p_Condition.Value };
    }

    private IAldevelCondition<TContext> DoMapCondition(NumericalFieldCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.NumericalFieldCondition<TContext> { FieldName = p_Condition.FieldName, OperatorId = p_Condition.OperatorId, Value = p_Condition.Value };
    }

    private IAldevelCondition<TContext> DoMapCondition(StringFieldCondition<TContext> p_Condition)
    {
      return new Aldevel.UI.Rules.Conditions.StringFieldCondition<TContext> { FieldName = p_Condition.FieldName, OperatorId = p_Condition.OperatorId, Value = p_Condition.Value };
    }

    #endregion

#pragma warning restore 618

    /// <summary>
    /// The factory is used only to find the DoMapCondition overload for each call.
    /// </summary>
    private readonly IAldevelReflectionFactory m_ReflectionFactory;
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
