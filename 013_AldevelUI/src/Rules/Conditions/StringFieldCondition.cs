namespace Aldevel.UI.Rules.Conditions {
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Fields;
  using Aldevel.Framework.Items;
  using Aldevel.Framework.Log;
  using Aldevel.SearchProvider;
  using Aldevel.SearchProvider.LinqBase;
  using Aldevel.UI.Helpers;
  using Sitecore.ContentSearch.Linq;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions;
  using Sitecore.Sites;
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Reflection;

  /// <summary>
  /// The base class for rule engine conditions dealing with string field values.
  /// </summary>
  /// <typeparam name="TContext">The rule context type.</typeparam>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class StringFieldCondition<TContext>: WhenCondition<TContext>, IAldevelCondition<TContext>
  where TContext : RuleContext {
    #region Fields

    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;
    private readonly ISitecoreHelper m_SitecoreHelper;
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #endregion Fields

    #region Properties

    /// <summary>
    /// Gets or sets the name of the field.
    /// </summary>
    /// <value>The name of the field.</value>
    public string FieldName {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the operator identifier.
    /// </summary>
    /// <value>The operator identifier.</value>
    public string OperatorId {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the compare to value.
    /// </summary>
    /// <value>The compare to value.</value>
    public string Value {
      get;
      set;
    }

    #endregion Properties

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="StringFieldCondition{T}"/> class.
    /// </summary>
    public StringFieldCondition(): this(new SitecoreLocalizedStringFetcher(), new SitecoreHelper()) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StringFieldCondition{T}"/> class.
    /// </summary>
    /// <param name="p_LocalizedStringFetcher">The localized string fetcher.</param>
    /// <param name="p_SitecoreHelper">The Sitecore helper.</param>
    public StringFieldCondition(ILocalizedStringFetcher p_LocalizedStringFetcher, ISitecoreHelper p_SitecoreHelper) {
      // Both dependencies are required. The parameterless constructor supplies the Sitecore-backed
      // defaults.
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
      Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);

      m_LocalizedStringFetcher = p_LocalizedStringFetcher;
      m_SitecoreHelper = p_SitecoreHelper;
    }

    #endregion Constructor

    #region IAldevelCondition Members

    /// <summary>
    /// Gets the query expression.
    /// </summary>
    /// <param name="p_Context">The context.</param>
    /// <returns>The query expression.</returns>
    public Expression GetQueryExpression(ConditionContext p_Context) {
      // The stored ID is mapped through AldevelStringOperatorIDs before matching, so the cases
      // below see only converted IDs.
      var operatorId = ConvertOperatorId();
      Expression result;

      switch (operatorId) {
        case "{8A7FD0EE-DB3C-4E49-BFC3-5D45A938DE65}":
          result = BuildBinaryExpression(CallContainsMethod, p_Context);
          break;
        case "{36A6A88C-CEF8-4F43-AE71-61BA951FE0F2}":
          result = BuildBinaryExpression(CallEndsWithMethod, p_Context);
          break;
        case "{4AC84242-881E-43D4-8E11-2EA27331DC8E}":
          result = BuildBinaryExpression(CallExactMatchExtensionMethod, p_Context);
          break;
        case "{E0CB86F6-B4DB-41A8-99CD-32D249B9B030}":
          result = BuildBinaryExpression(CallLikeExtensionMethod, p_Context);
          break;
        case "{5482CEED-6C0E-4C89-89B2-BCEA9B0068B9}":
          result = BuildBinaryExpression(CallMatchesExtensionMethod, p_Context);
          break;
        case "{5230215E-24B2-4E1C-93DF-91A56B459B4D}":
          // Not-equal is expressed as the negation of the exact-match call rather than as a
          // separate method.
          result = Expression.Not(BuildBinaryExpression(CallExactMatchExtensionMethod, p_Context));
          break;
        case "{5EE6CF61-7A98-42B8-83FE-0002FE4B1AF1}":
          result = BuildBinaryExpression(CallContainsKeywordExtensionMethod, p_Context);
          break;
        case "{C8540AD7-7F92-4B68-9E10-286045511513}":
          result = BuildBinaryExpression(CallStartsWithMethod, p_Context);
          break;
        default:
          // Should not happen since we are in control of these values.
          m_Logger.Debug(string.Format("Unknown operator id \"{0}\". Returning true expression.", operatorId));
          // An unknown operator yields a constant true, so the condition does not narrow the
          // query.
          result = Expression.Constant(true);
          break;
      }

      return result;
    }

    /// <summary>
    /// Validates the condition.
    /// </summary>
    /// <param name="p_Report">The report.</param>
    public void ValidateCondition(ErrorReport p_Report) {
      // Validation runs only when the index field map is an IAldevelFieldMap. Otherwise no errors
      // are reported.
      IAldevelFieldMap fieldMap = GetFieldMap();

      if (fieldMap != null) {
        if (string.IsNullOrWhiteSpace(FieldName)) {
          p_Report.AddError(m_LocalizedStringFetcher["You must enter a field name."]);
        } else if (ShouldFieldBeConsideredAsFacet(fieldMap) && !IsFacet(FieldName, fieldMap)) {
          // The localized message is a format string that receives the field name.
          p_Report.AddError(string.Format(m_LocalizedStringFetcher["The field must be configured as facet."], FieldName));
        }

        // The operator and value checks are independent of the field checks, so one report can
        // hold several errors.
        if (string.IsNullOrWhiteSpace(OperatorId)) {
          p_Report.AddError(m_LocalizedStringFetcher["You must select an operator."]);
        }

        if (string.IsNullOrWhiteSpace(Value)) {
          p_Report.AddError(m_LocalizedStringFetcher["You must enter a comparison value."]);
        }
      }
    }

    /// <summary>
    /// Gets the wrapped condition.
    /// </summary>
    /// <returns>The wrapped condition.</returns>
    public RuleCondition<TContext> GetWrappedCondition() {
      // The condition serves as its own rule condition, so there is nothing to unwrap.
      return this;
    }

    #endregion IAldevelCondition Members

    #region Methods

    /// <summary>
    /// Gets the formatted value.
    /// </summary>
    /// <returns>The formatted value.</returns>
    protected virtual string GetFormattedValue() {
      // Subclasses can override this to reshape the comparison value. Both Execute and the query
      // expression use it.
      return Value;
    }

    /// <summary>
    /// Executes this rule.
    /// </summary>
    /// <param name="p_RuleContext">The rule context.</param>
    /// <returns>Result of executing this rule.</returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The Sitecore site context does not need to be disposed, we do not have a reference to the site context anyway.")]
    protected override bool Execute(TContext p_RuleContext) {
      // The item's raw field text is compared. Each operator branch calls an instance method on
      // it.
      var fieldValue = p_RuleContext.Item[FieldName];
      var operatorId = ConvertOperatorId();
      var value = GetFormattedValue();
      bool result = false;

      // EndsWith and StartsWith without a comparison argument use the current culture. Contains
      // and Equals compare ordinally.
      switch (operatorId) {
        case "{8A7FD0EE-DB3C-4E49-BFC3-5D45A938DE65}":
          result = fieldValue.Contains(value);
          break;
        case "{36A6A88C-CEF8-4F43-AE71-61BA951FE0F2}":
          result = fieldValue.EndsWith(value);
          break;
        case "{4AC84242-881E-43D4-8E11-2EA27331DC8E}":
          result = fieldValue.Equals(value);
          break;
        case "{E0CB86F6-B4DB-41A8-99CD-32D249B9B030}":
          result = fieldValue.Like(value);
          break;
        case "{5482CEED-6C0E-4C89-89B2-BCEA9B0068B9}":
          result = fieldValue.Matches(value);
          break;
        case "{5230215E-24B2-4E1C-93DF-91A56B459B4D}":
          result = !fieldValue.ExactMatch(value);
          break;
        case "{5EE6CF61-7A98-42B8-83FE-0002FE4B1AF1}":
          result = fieldValue.Contains(value);
          break;
        case "{C8540AD7-7F92-4B68-9E10-286045511513}":
          result = fieldValue.StartsWith(value);
          break;
        // An unknown operator leaves the result false.
        default:
          m_Logger.Debug(string.Format("Unknown operator id \"{0}\". Returning true expression.", operatorId));
          break;
      }

      return result;
    }

    /// <summary>
    /// The field indexer on the search parameter forms the left side. The formatted value is
    /// captured as a constant when the expression is built.
    /// </summary>
    private Expression BuildBinaryExpression(Func<Expression, Expression, Expression> p_OperatorMethod, ConditionContext p_Context) {
      Expression leftOperand = SitecoreUtilities.GetFieldIndexerExpression(p_Context.ParameterExpression, FieldName);

      return p_OperatorMethod(leftOperand, Expression.Constant(GetFormattedValue()));
    }

    private Expression CallContainsMethod(Expression p_Field, Expression p_Constant) {
      // Null type arguments make Expression.Call resolve a non-generic method by name. It throws
      // if no matching overload exists.
      return Expression.Call(p_Field, "Contains", null, p_Constant);
    }

    private Expression CallMatchesExtensionMethod(Expression p_Field, Expression p_Constant) {
      return Expression.Call(typeof(MethodExtensions), "Matches", null, p_Field, p_Constant);
    }

    private Expression CallEndsWithMethod(Expression p_Field, Expression p_Constant) {
      return Expression.Call(p_Field, "EndsWith", null, p_Constant);
    }

    private Expression CallStartsWithMethod(Expression p_Field, Expression p_Constant) {
      return Expression.Call(p_Field, "StartsWith", null, p_Constant);
    }

    private Expression CallContainsKeywordExtensionMethod(Expression p_Field, Expression p_Constant) {
      return Expression.Call(typeof(AldevelQueryableExtensions), "ContainsKeyword", null, p_Field, p_Constant);
    }

    private Expression CallExactMatchExtensionMethod(Expression p_Field, Expression p_Constant) {
      return Expression.Call(typeof(AldevelQueryableExtensions), "ExactMatch", null, p_Field, p_Constant);
    }

    private Expression CallLikeExtensionMethod(Expression p_Field, Expression p_Constant) {
      // Like is generic, so the field's type is passed as its type argument.
      return Expression.Call(typeof(MethodExtensions), "Like", new[] { p_Field.Type }, p_Field, p_Constant);
    }

    /// <summary>
    /// The ID is converted on every call rather than cached.
    /// </summary>
    private string ConvertOperatorId() {
      var operatorId = AldevelStringOperatorIDs.GetAldevelStringOperatorId(OperatorId);

      // This is a case-insensitive check, so a conversion that only changes letter case is not
      // logged.
      if (!operatorId.Equals(OperatorId, StringComparison.OrdinalIgnoreCase)) {
        m_Logger.Debug("Operator ID was converted from \"{0}\" to \"{1}\".", OperatorId, operatorId);
      }

      return operatorId;
    }

    private IAldevelFieldMap GetFieldMap() {
      // The as cast returns null when the index uses another field map type, which turns
      // validation off.
      return m_SitecoreHelper.GetSearchIndex().Configuration.FieldMap as IAldevelFieldMap;
    }

    private bool IsFacet(string p_FieldName, IAldevelFieldMap p_FieldMap) {
      // Field names in the map are matched ignoring case.
      bool result = p_FieldMap.GetAllFieldsConfiguration().Any(field => field.IsFacet && field.FieldName.Equals(p_FieldName, StringComparison.OrdinalIgnoreCase));

      // Not configured as a AldevelSolrFieldMap or not found in AldevelSolrFieldMap. Are we dealing with a system bucket?
      if (!result) {
        // Falls back to bucket facet setting items of one template. Their Parameters field is
        // matched to the name with an exact, case-sensitive comparison.
        result = m_SitecoreHelper.GetDatabase().SelectItems("/sitecore/system/Settings/Buckets/Facets//*[@@Templateid='{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}']").Where(item => string.Equals(item.GetFieldValue("Parameters"), p_FieldName)).Any();
      }

      return result;
    }

    private bool ShouldFieldBeConsideredAsFacet(IAldevelFieldMap p_FieldMap) {
      var result = false;

      // External Aldevel-specific fields are never required to be facets.
      if (!p_FieldMap.IsExternalAldevelSpecificField(FieldName)) {
        // Only contains, starts-with, ends-with, matches and like require a facet. Exact match,
        // its negation and keyword do not.
        var operatorId = ConvertOperatorId();

        // Is this a field that must be configured as a facet?
        if (string.Equals(operatorId, "{8A7FD0EE-DB3C-4E49-BFC3-5D45A938DE65}", StringComparison.OrdinalIgnoreCase) ||
          string.Equals(operatorId, "{C8540AD7-7F92-4B68-9E10-286045511513}", StringComparison.OrdinalIgnoreCase) ||
          string.Equals(operatorId, "{36A6A88C-CEF8-4F43-AE71-61BA951FE0F2}", StringComparison.OrdinalIgnoreCase) ||
          string.Equals(operatorId, "{5482CEED-6C0E-4C89-89B2-BCEA9B0068B9}", StringComparison.OrdinalIgnoreCase) ||
          string.Equals(operatorId, "{E0CB86F6-B4DB-41A8-99CD-32D249B9B030}", StringComparison.OrdinalIgnoreCase)
        ) {
          result = true;
        }
      }

      return result;
    }

    #endregion Methods
  }
}
