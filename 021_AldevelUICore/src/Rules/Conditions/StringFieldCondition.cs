/*
 * A Sitecore rule condition that compares one string field with `Value`, using the operator chosen
 * by the GUID string in `OperatorId`. It takes part in two paths. `Execute` tests the context
 * item's field directly in memory, while `GetQueryNode` turns the same settings into a search
 * query node through the injected node builder. `ValidateCondition` reports setup errors, looking
 * up facet configuration first in the index field map and then in facet items in the database.
 * `Execute` and the facet check run the operator id through `ConvertOperatorId` first, but
 * `GetQueryNodeOperator` switches on the raw `OperatorId`.
 */
namespace Aldevel.UI.Core.Rules.Conditions
{
  using System;
  using System.Linq;
  using System.Linq.Expressions;

  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Configuration;
  using Aldevel.Framework.Fields;
  using Aldevel.Framework.Log;
  using Aldevel.UI.Core.ErrorReports;
  using Aldevel.UI.Core.Helpers;
  using Aldevel.UI.Core.Rules.QueryNodes;
  using Aldevel.UI.Core.Rules.QueryNodes.Builders;
  using Aldevel.UI.Core.ServiceLocator;
  using Aldevel.UI.Core.Strings;
  using Sitecore.ContentSearch.Linq;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions;

  /// <summary>
  /// Acts both as a plain Sitecore condition, through `Execute`, and as an `IAldevelCondition` that
  /// can be validated and turned into a query node without a separate wrapper.
  /// </summary>
  public class StringFieldCondition<TContext> : WhenCondition<TContext>, IAldevelCondition<TContext> where TContext : RuleContext
  {
    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

    private readonly ISitecoreHelper m_SitecoreHelper;

    private readonly IQueryNodeBuilder m_NodeBuilder;

    /// <summary>
    /// The logger is named after the declaring type. It receives the warning for an unknown
    /// operator in `GetQueryNode` and debug traces from `Execute` and `ConvertOperatorId`.
    /// </summary>
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Used as the item field key in `Execute` and as the index field name in `GetQueryNode`.
    /// `GetQueryNode` only rejects null or empty, but validation also rejects whitespace.
    /// </summary>
    public string FieldName { get; set; }

    /// <summary>
    /// Expected to be one of the GUID strings handled in the switches below. Any other id makes
    /// `GetQueryNodeOperator` throw and makes `Execute` return false.
    /// </summary>
    public string OperatorId { get; set; }

    public string Value { get; set; }

    /// <summary>
    /// Pulls all three dependencies from the static service registry. The internal constructor lets
    /// callers inject them instead.
    /// </summary>
    public StringFieldCondition()
        : this(
            StaticServiceRegistrer.GetService<ILocalizedStringFetcher>(),
            StaticServiceRegistrer.GetService<ISitecoreHelper>(),
            StaticServiceRegistrer.GetService<IQueryNodeBuilder>())
    {
    }

    internal StringFieldCondition(ILocalizedStringFetcher p_LocalizedStringFetcher, ISitecoreHelper p_SitecoreHelper, IQueryNodeBuilder p_NodeBuilder)
    {
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
      Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
      Precondition.NotNull(p_NodeBuilder, () => p_NodeBuilder);

      m_LocalizedStringFetcher = p_LocalizedStringFetcher;
      m_SitecoreHelper = p_SitecoreHelper;
      m_NodeBuilder = p_NodeBuilder;
    }

    /// <summary>
    /// Starts from a void node and replaces it with a field node only when the name is non-empty,
    /// the operator maps and the formatted value is non-null. For example, an unmapped `OperatorId`
    /// is logged and gives a void node even when the name and value are fine.
    /// </summary>
    public IQueryNode GetQueryNode(ConditionContext p_Context)
    {
      IQueryNode returnedQueryNode = m_NodeBuilder.BuildVoidNode();

      // This placeholder is never used unless the operator mapping below succeeds.
      QueryNodeOperator fieldValueQueryNodeOperator = QueryNodeOperator.Equal;
      bool isFieldNameValid = !string.IsNullOrEmpty(this.FieldName);
      bool isQueryNodeOperatorValid = false;

      try
      {
        fieldValueQueryNodeOperator = this.GetQueryNodeOperator();
        isQueryNodeOperatorValid = true;
      }
      catch (InvalidConditionOperatorException e)
      {
        m_Logger.Warn(e.Message + " The condition will be omitted from the expression.");
        returnedQueryNode = m_NodeBuilder.BuildVoidNode();
      }

      // Formatting is virtual. A subclass that returns null here turns the condition into a void
      // node.
      string value = this.GetFormattedValue();

      bool isValueValid = value != null;

      if (isFieldNameValid && isQueryNodeOperatorValid && isValueValid)
        returnedQueryNode = m_NodeBuilder.BuildFieldNode(this.FieldName, fieldValueQueryNodeOperator, value);

      return returnedQueryNode;
    }

    /// <summary>
    /// The condition is its own Sitecore rule condition, so it returns itself.
    /// </summary>
    public RuleCondition<TContext> GetWrappedCondition()
    {
      return this;
    }

    /// <summary>
    /// All checks run only when the index field map is an IAldevelFieldMap; otherwise nothing is
    /// reported. The facet check is reached only for a non-blank name. A blank name gives one
    /// error, not two, and one call adds at most three errors.
    /// </summary>
    public void ValidateCondition(IErrorReport p_Report)
    {
      IAldevelFieldMap fieldMap = this.GetFieldMap();
      if (fieldMap != null)
      {
        if (string.IsNullOrWhiteSpace(this.FieldName))
        {
          p_Report.AddError(m_LocalizedStringFetcher["You must enter a field name."]);
        }
        else if (this.ShouldFieldBeConsideredAsFacet(fieldMap) && !this.IsFacet(this.FieldName, fieldMap))
        {
          p_Report.AddError(string.Format(m_LocalizedStringFetcher["The field must be configured as facet."], this.FieldName));
        }

        // The operator and value checks do not depend on the field name check, so a fully empty
        // condition collects three errors.
        if (string.IsNullOrWhiteSpace(this.OperatorId))
        {
          p_Report.AddError(m_LocalizedStringFetcher["You must select an operator."]);
        }

        if (string.IsNullOrWhiteSpace(this.Value))
        {
          p_Report.AddError(m_LocalizedStringFetcher["You must enter a comparison value."]);
        }
      }
    }

    /// <summary>
    /// Reads the field from the context item and dispatches on the converted operator id. Any id
    /// not listed leaves the result false.
    /// </summary>
    protected override bool Execute(TContext p_RuleContext)
    {
      string fieldValue = p_RuleContext.Item[this.FieldName];

      string fieldValueConditionOperator = this.ConvertOperatorId();
      string fieldValueConditionValue = this.GetFormattedValue();

      bool result = false;

      switch (fieldValueConditionOperator)
      {
        // This id and the one below, which is mapped to `Equal` for queries, both use `Contains`
        // in memory.
        case "{8A7FD0EE-DB3C-4E49-BFC3-5D45A938DE65}":
          result = fieldValue.Contains(fieldValueConditionValue);
          break;

        case "{36A6A88C-CEF8-4F43-AE71-61BA951FE0F2}":
          result = fieldValue.EndsWith(fieldValueConditionValue);
          break;

        case "{4AC84242-881E-43D4-8E11-2EA27331DC8E}":
          result = fieldValue.Equals(fieldValueConditionValue);
          break;

        case "{E0CB86F6-B4DB-41A8-99CD-32D249B9B030}":
          result = fieldValue.Like(fieldValueConditionValue);
          break;

        case "{5482CEED-6C0E-4C89-89B2-BCEA9B0068B9}":
          result = fieldValue.Matches(fieldValueConditionValue);
          break;

        // The same test as the case above, negated. For queries this id maps to `NotEqual`.
        case "{5230215E-24B2-4E1C-93DF-91A56B459B4D}":
          result = !fieldValue.Matches(fieldValueConditionValue);
          break;

        case "{5EE6CF61-7A98-42B8-83FE-0002FE4B1AF1}":
          result = fieldValue.Contains(fieldValueConditionValue);
          break;

        case "{C8540AD7-7F92-4B68-9E10-286045511513}":
          result = fieldValue.StartsWith(fieldValueConditionValue);
          break;

        default:
          m_Logger.Debug(string.Format("Unknown operator id \"{0}\". Returning true expression.", fieldValueConditionOperator));
          break;
      }

      return result;
    }

    /// <summary>
    /// Both `Execute` and `GetQueryNode` go through this hook, so an override changes both paths at
    /// once. The base version returns `Value` unchanged.
    /// </summary>
    protected virtual string GetFormattedValue()
    {
      return this.Value;
    }

    /// <summary>
    /// Three ids map to `WildcardMatch`. A null or unlisted `OperatorId` reaches the default case
    /// and throws; `GetQueryNode` catches and logs that exception.
    /// </summary>
    private QueryNodeOperator GetQueryNodeOperator()
    {
      QueryNodeOperator returnValue;

      switch (this.OperatorId)
      {
        case "{8A7FD0EE-DB3C-4E49-BFC3-5D45A938DE65}":
        case "{36A6A88C-CEF8-4F43-AE71-61BA951FE0F2}":
          returnValue = QueryNodeOperator.WildcardMatch;
          break;

        case "{4AC84242-881E-43D4-8E11-2EA27331DC8E}":
          returnValue = QueryNodeOperator.ExactMatch;
          break;

        case "{E0CB86F6-B4DB-41A8-99CD-32D249B9B030}":
          returnValue = QueryNodeOperator.FuzzyMatch;
          break;

        case "{5482CEED-6C0E-4C89-89B2-BCEA9B0068B9}":
          returnValue = QueryNodeOperator.RegexMatch;
          break;

        case "{5230215E-24B2-4E1C-93DF-91A56B459B4D}":
          returnValue = QueryNodeOperator.NotEqual;
          break;

        case "{5EE6CF61-7A98-42B8-83FE-0002FE4B1AF1}":
          returnValue = QueryNodeOperator.Equal;
          break;

        case "{C8540AD7-7F92-4B68-9E10-286045511513}":
          returnValue = QueryNodeOperator.WildcardMatch;
          break;

        default:
          throw new InvalidConditionOperatorException(this.OperatorId);
      }

      return returnValue;
    }

    /// <summary>
    /// Translates the id through `AldevelStringOperatorIDs` and logs only when the result differs
    /// from the input by more than letter case.
    /// </summary>
    private string ConvertOperatorId()
    {
      string returnedOperatorId = AldevelStringOperatorIDs.GetAldevelStringOperatorId(this.OperatorId);

      if (!returnedOperatorId.Equals(this.OperatorId, StringComparison.OrdinalIgnoreCase))
        m_Logger.Debug("Operator ID was converted from \"{0}\" to \"{1}\".", this.OperatorId, returnedOperatorId);

      return returnedOperatorId;
    }

    /// <summary>
    /// Returns null when the index field map is not an IAldevelFieldMap, which makes
    /// ValidateCondition skip every check.
    /// </summary>
    private IAldevelFieldMap GetFieldMap()
    {
      return m_SitecoreHelper.GetSearchIndex().Configuration.FieldMap as IAldevelFieldMap;
    }

    private bool IsFacet(string p_FieldName, IAldevelFieldMap p_FieldMap)
    {
      // The index configuration match ignores case. The fallback over facet items compares their
      // Parameters field with the name by exact ordinal equality, so "Title" and "title" can match
      // in the first check but not in the second.
      bool isFacet = p_FieldMap.GetAllFieldsConfiguration().Any(field => field.IsFacet && field.FieldName.Equals(p_FieldName, StringComparison.OrdinalIgnoreCase));
      if (!isFacet)
      {
        isFacet = m_SitecoreHelper.GetDatabase().SelectItems("/sitecore/system/Settings/Buckets/Facets//*[@@Templateid='{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}']")
          .Where(item => string.Equals(item.GetFieldValue("Parameters"), p_FieldName)).Any();
      }

      return isFacet;
    }

    /// <summary>
    /// Facet setup is demanded only for fields that are not external Aldevel-specific fields and
    /// whose converted operator id is listed in FacetOperators.
    /// </summary>
    private bool ShouldFieldBeConsideredAsFacet(IAldevelFieldMap p_FieldMap)
    {
      bool result = false;
      // External Aldevel-specific fields never require facet setup, whatever the operator.
      if (!p_FieldMap.IsExternalAldevelSpecificField(this.FieldName))
      {
        string convertedOperatorId = this.ConvertOperatorId();

        if (this.IsOperatorIdAnOperatorThatRequiredAFacetField(convertedOperatorId))
        {
          result = true;
        }
      }
      
      return result;
    }

    private bool IsOperatorIdAnOperatorThatRequiredAFacetField(string p_OperatorId)
    {
      // The lookup ignores case, so a lower-case GUID string still counts.
      return StringFieldConditionConstants.FacetOperators.Contains(p_OperatorId, System.StringComparer.OrdinalIgnoreCase);
    }
  }

  public static class StringFieldConditionConstants
  {
    /// <summary>
    /// These five ids map to `WildcardMatch` (three of them), `RegexMatch` and `FuzzyMatch`. The
    /// ids that map to `ExactMatch`, `Equal` and `NotEqual` are left out, so they never demand a
    /// facet.
    /// </summary>
    public static readonly string[] FacetOperators = new string[] { "{8A7FD0EE-DB3C-4E49-BFC3-5D45A938DE65}", "{C8540AD7-7F92-4B68-9E10-286045511513}", "{36A6A88C-CEF8-4F43-AE71-61BA951FE0F2}", "{5482CEED-6C0E-4C89-89B2-BCEA9B0068B9}", "{E0CB86F6-B4DB-41A8-99CD-32D249B9B030}" };
  }
}
