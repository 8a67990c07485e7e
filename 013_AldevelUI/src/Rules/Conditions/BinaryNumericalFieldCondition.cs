namespace Aldevel.UI.Rules.Conditions {
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Log;
  using Aldevel.SearchProvider.LinqBase;
  using Aldevel.UI.Helpers;
  using System;
  using System.Globalization;
  using System.Linq.Expressions;
  using System.Reflection;

  /// <summary>
  /// The base class for rule engine conditions dealing with numerical field values.
  /// </summary>
  /// <typeparam name="T">The rule context type.</typeparam>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class BinaryNumericalFieldCondition<T>: BinaryFieldOperatorCondition<T, decimal>
  where T:Sitecore.Rules.RuleContext {
    #region Fields

    /// <summary>
    /// The logger is keyed to the declaring class, so its entries carry this type's name.
    /// </summary>
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// The bounds are ordered once, on the first read of LowerBound or UpperBound. Changes to
    /// FirstValue or SecondValue after that are not picked up.
    /// </summary>
    private bool m_BoundsInitialized = false;
    private decimal m_LowerBound;
    private decimal m_UpperBound;

    #endregion Fields

    #region Properties

    /// <summary>
    /// Gets the lower bound of the range.
    /// </summary>
    protected decimal LowerBound {
      get {
        InitializeBounds();
        return m_LowerBound;
      }
    }

    /// <summary>
    /// Gets the upper bound of the range.
    /// </summary>
    protected decimal UpperBound {
      get {
        InitializeBounds();
        return m_UpperBound;
      }
    }

    #endregion Properties

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryNumericalFieldCondition{T}"/> class.
    /// </summary>
    public BinaryNumericalFieldCondition(): this(new SitecoreLocalizedStringFetcher(), new SitecoreHelper()) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryNumericalFieldCondition{T}"/> class.
    /// </summary>
    /// <param name="p_LocalizedStringFetcher">The localized string fetcher.</param>
    /// <param name="p_SitecoreHelper">The Sitecore helper.</param>
    public BinaryNumericalFieldCondition(ILocalizedStringFetcher p_LocalizedStringFetcher, ISitecoreHelper p_SitecoreHelper): base(p_LocalizedStringFetcher, p_SitecoreHelper) {
    }

    #endregion Constructor

    #region Methods

    /// <summary>
    /// Executes this rule.
    /// </summary>
    /// <param name="p_RuleContext">The rule context.</param>
    /// <returns>Result of executing this rule.</returns>
    protected override bool Execute(T p_RuleContext) {
      decimal fieldValue;
      // An empty or non-numeric field value fails decimal.TryParse and does not match the range.
      // A fractional value such as "3.5" is compared as 3.5.
      if (!decimal.TryParse(p_RuleContext.Item[FieldName], NumberStyles.Number, CultureInfo.InvariantCulture, out fieldValue)) {
        return false;
      }

      return GetResultAccordingToFieldValue(fieldValue);
    }

    /// <summary>
    /// Tests the value against the range for the selected operator. An unrecognized operator yields
    /// false.
    /// </summary>
    protected bool GetResultAccordingToFieldValue(int p_FieldValue) {
      return GetResultAccordingToFieldValue((decimal)p_FieldValue);
    }

    private bool GetResultAccordingToFieldValue(decimal p_FieldValue) {
      bool result = false;

      switch (OperatorId) {
        // Both bounds are exclusive. With bounds 2 and 10, the values 2 and 10 fail and 5 passes.
        case "{58B41C65-4BCA-4AA6-A641-5AE9D3426D07}":
          result = (LowerBound < p_FieldValue) && (p_FieldValue < UpperBound);
          break;
        // Both bounds are inclusive. With bounds 2 and 10, the values 2 and 10 both pass.
        case "{9B9DE64E-4E78-407D-8740-5BDCC2B6AC13}":
          result = (LowerBound <= p_FieldValue) && (p_FieldValue <= UpperBound);
          break;
        // The lower bound is inclusive and the upper is exclusive. With bounds 2 and 10, 2 passes
        // and 10 fails.
        case "{45153D15-FBF7-4080-BCBE-388FACF3A561}":
          result = (LowerBound <= p_FieldValue) && (p_FieldValue < UpperBound);
          break;
        // The lower bound is exclusive and the upper is inclusive. With bounds 2 and 10, 2 fails
        // and 10 passes.
        case "{B56976AB-A7AB-4CDC-939A-AD7C2446CBEA}":
          result = (LowerBound < p_FieldValue) && (p_FieldValue <= UpperBound);
          break;
        default:
          // Should not happen since we are in control of these values.
          m_Logger.Debug("Unhandled RangeOperatorIDs case: '{0}'.", OperatorId);
          break;
      }

      return result;
    }

    /// <summary>
    /// Gets the expression for the field value.
    /// </summary>
    /// <param name="p_Context">The context.</param>
    /// <returns>The field value expression.</returns>
    protected override Expression GetTypedFieldValueExpression(ConditionContext p_Context) {
      // Calls the generic GetNumericalFieldValue with the search item type as its type argument,
      // so the index query reads the field as a number.
      return Expression.Call(typeof(SearchResultItemExtensions), "GetNumericalFieldValue", new[] { p_Context.ParameterType },
        p_Context.ParameterExpression, Expression.Constant(FieldName));
    }

    /// <summary>
    /// Gets the lower bound expression.
    /// </summary>
    /// <param name="p_Context">The context.</param>
    /// <returns>The lower bound expression.</returns>
    protected override Expression GetTypedLowerBoundExpression(ConditionContext p_Context) {
      // Reading LowerBound here triggers the one-time bound ordering before the constant is
      // captured.
      return Expression.Constant(LowerBound);
    }

    /// <summary>
    /// Gets the upper bound expression.
    /// </summary>
    /// <param name="p_Context">The context.</param>
    /// <returns>The upper bound expression.</returns>
    protected override Expression GetTypedUpperBoundExpression(ConditionContext p_Context) {
      return Expression.Constant(UpperBound);
    }

    /// <summary>
    /// Initializes the bounds.
    /// </summary>
    protected override void InitializeBounds() {
      if (!m_BoundsInitialized) {
        // The flag is set first, so the ordering runs only once per instance.
        m_BoundsInitialized = true;

        // Orders the two inputs so either entry order works. FirstValue 10 and SecondValue 2 give
        // bounds 2 and 10. Equal values take the else branch and give identical bounds.
        if (FirstValue < SecondValue) {
          m_LowerBound = FirstValue;
          m_UpperBound = SecondValue;
        } else {
          m_LowerBound = SecondValue;
          m_UpperBound = FirstValue;
        }
      }
    }

    #endregion Methods
  }
}
