namespace Aldevel.UI.Rules.Conditions.Wrappers {
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions;
  using System;
  using System.Linq.Expressions;

  /// <summary>
  /// A grouped condition wrapper for and conditions.
  /// </summary>
  /// <typeparam name="T">The rule context type.</typeparam>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AndConditionWrapper<T>: GroupedConditionWrapper<T>
  where T:RuleContext {
    #region Properties
    
    /// <summary>
    /// Gets the left operand (it includes all operands if there is more than one).
    /// </summary>
    internal IAldevelCondition<T> LeftOperand {
      // The operand is fetched through the factory on every access rather than cached. A nested
      // AndCondition on the left carries the rest of the chain.
      get {
        // Every constructor shown wraps an AndCondition, so this cast matches for conditions built
        // here.
        AndCondition<T> andCondition = Condition as AndCondition<T>;
        return ConditionFactory.GetCondition(andCondition.LeftOperand);
      }
    }

    /// <summary>
    /// Gets the right operand.
    /// </summary>
    internal IAldevelCondition<T> RightOperand {
      get {
        AndCondition<T> andCondition = Condition as AndCondition<T>;
        return ConditionFactory.GetCondition(andCondition.RightOperand);
      }
    }
    
    #endregion Properties

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="AndConditionWrapper{T}"/> class.
    /// </summary>
    /// <param name="p_Condition">The condition to wrap.</param>
    public AndConditionWrapper(AndCondition<T> p_Condition): this(p_Condition, new AldevelConditionFactory<T>()) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AndConditionWrapper{T}"/> class.
    /// </summary>
    /// <param name="p_Condition">The condition to wrap.</param>
    /// <param name="p_ConditionFactory">The condition factory.</param>
    public AndConditionWrapper(AndCondition<T> p_Condition, IAldevelConditionFactory<T> p_ConditionFactory): base(p_Condition, p_ConditionFactory) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AndConditionWrapper&lt;T&gt;"/> class.
    /// </summary>
    /// <param name="p_LeftOperand">The left operand.</param>
    /// <param name="p_RightOperand">The right operand.</param>
    public AndConditionWrapper(RuleCondition<T> p_LeftOperand, RuleCondition<T> p_RightOperand): this(new AndCondition<T>(p_LeftOperand, p_RightOperand)) {
    }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="AndConditionWrapper&lt;T&gt;"/> class.
    /// </summary>
    /// <param name="p_LeftOperand">The left operand.</param>
    /// <param name="p_RightOperand">The right operand.</param>
    /// <param name="p_ConditionFactory">The condition factory.</param>
    public AndConditionWrapper(RuleCondition<T> p_LeftOperand, RuleCondition<T> p_RightOperand, IAldevelConditionFactory<T> p_ConditionFactory): this(new AndCondition<T>(p_LeftOperand, p_RightOperand), p_ConditionFactory) {
    }
    
    #endregion Constructor

    #region Methods
    /// <summary>
    /// Gets the query expression.
    /// </summary>
    public override Expression GetQueryExpression(ConditionContext p_Context) {
      // Both sides are built before they are combined, so an operand that throws stops the whole
      // expression.
      Expression leftOperand = LeftOperand.GetQueryExpression(p_Context);
      Expression rightOperand = RightOperand.GetQueryExpression(p_Context);

      // AndAlso short-circuits, so the right side is evaluated only when the left side is true.
      return Expression.AndAlso(leftOperand, rightOperand);
    }
  
    /// <summary>
    /// Validates the condition.
    /// </summary>
    /// <param name="p_Report">The report.</param>
    public override void ValidateCondition(ErrorReport p_Report) {
      // Both sides write into the same report, left first, so errors from every nested operand are
      // gathered together.
      LeftOperand.ValidateCondition(p_Report);
      RightOperand.ValidateCondition(p_Report);
    }
    
    #endregion Methods
  }
}
