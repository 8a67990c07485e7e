/*
 * Decides whether a date read from a named field of the rule context's item lies between two
 * configured dates, both when the rule runs against an item and when it becomes a search query
 * expression. The two configured strings are parsed once, on the first read of LowerBound or
 * UpperBound, and ordered so the earlier date becomes the lower bound. Execute applies strict or
 * inclusive ends according to the operator ID. The expression overrides give the base class a
 * field accessor and the two bounds as constants, and the base class combines them using the same
 * four operator IDs.
 */
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.LinqBase;
using Aldevel.UI.Helpers;
using Sitecore.Data.Items;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Aldevel.UI.Rules.Conditions
{
  /// <summary>
  ///   Provides a condition when date is between two dates.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class BinaryDateFieldCondition<T> : BinaryFieldOperatorCondition<T, string> where T : RuleContext
  {
    public BinaryDateFieldCondition() : this(new SitecoreLocalizedStringFetcher(), new SitecoreHelper())
    {
    }

    public BinaryDateFieldCondition(ILocalizedStringFetcher p_LocalizedStringFetcher, ISitecoreHelper p_SitecoreHelper) : base(p_LocalizedStringFetcher, p_SitecoreHelper)
    {
    }

    /// <summary>
    /// An unrecognised operator ID is logged and gives false, whereas the base query expression
    /// gives true for the same ID.
    /// </summary>
    protected override bool Execute(T p_RuleContext)
    {
      bool success = false;
      // The field value goes through the same parser as the bounds, so all three dates are
      // compared on equal terms.
      DateTime dateToTest = ParseDate(p_RuleContext.Item[FieldName]);
      DateTime lowerBound = LowerBound;
      DateTime upperBound = UpperBound;
      switch (OperatorId)
      {
        // Both ends are exclusive. For bounds of day 1 and day 31, a field date of day 1 fails
        // here but passes the next two cases.
        case "{58B41C65-4BCA-4AA6-A641-5AE9D3426D07}":
          success = (lowerBound < dateToTest) && (dateToTest < upperBound);
          break;
        // Both ends are inclusive.
        case "{9B9DE64E-4E78-407D-8740-5BDCC2B6AC13}":
          success = (lowerBound <= dateToTest) && (dateToTest <= upperBound);
          break;
        // The lower end is inclusive and the upper end is exclusive.
        case "{45153D15-FBF7-4080-BCBE-388FACF3A561}":
          success = (lowerBound <= dateToTest) && (dateToTest < upperBound);
          break;
        // The lower end is exclusive and the upper end is inclusive.
        case "{B56976AB-A7AB-4CDC-939A-AD7C2446CBEA}":
          success = (lowerBound < dateToTest) && (dateToTest <= upperBound);
          break;
        default:
          m_Logger.Debug("Unhandled RangeOperatorIDs case: '{0}'.", OperatorId);
          break;
      }
      return success;
    }

    protected override Expression GetTypedFieldValueExpression(ConditionContext p_Context)
    {
      // Builds a call to the static generic GetDateFieldValue, closed over the query's parameter
      // type, with the query parameter and the field name passed as a constant.
      return Expression.Call(typeof(SearchResultItemExtensions), "GetDateFieldValue", new[] { p_Context.ParameterType }, p_Context.ParameterExpression, Expression.Constant(FieldName));
    }

    protected override Expression GetTypedLowerBoundExpression(ConditionContext p_Context)
    {
      // Reading LowerBound triggers bound initialisation, so the dates are fixed into the tree as
      // constants when the expression is built.
      return Expression.Constant(LowerBound);
    }

    protected override Expression GetTypedUpperBoundExpression(ConditionContext p_Context)
    {
      return Expression.Constant(UpperBound);
    }

    protected override void InitializeBounds()
    {
      // The flag is set before parsing, so any change to FirstValue or SecondValue after either
      // bound has been read is ignored.
      if (!m_BoundInitialized)
      {
        m_BoundInitialized = true;
        DateTime firstDate = ParseDate(FirstValue);
        DateTime secondDate = ParseDate(SecondValue);

        // If the first date is later than the second, the two are swapped, so entry order does not
        // matter. When they are equal, both bounds get the same date and only the inclusive
        // operator can match.
        if (firstDate < secondDate)
        {
          m_LowerBound = firstDate;
          m_UpperBound = secondDate;
        }
        else
        {
          m_LowerBound = secondDate;
          m_UpperBound = firstDate;
        }
      }
    }

    protected DateTime LowerBound
    {
      get
      {
        InitializeBounds();
        return m_LowerBound;
      }
    }

    protected DateTime UpperBound
    {
      get
      {
        InitializeBounds();
        return m_UpperBound;
      }
    }

    private static DateTime ParseDate(string p_Value)
    {
      return DateUtilExtensions.ParseDate(p_Value);
    }

    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// These fields cache the ordered bounds and record that they have been computed.
    /// </summary>
    private bool m_BoundInitialized;
    private DateTime m_LowerBound;
    private DateTime m_UpperBound;
  }
}
