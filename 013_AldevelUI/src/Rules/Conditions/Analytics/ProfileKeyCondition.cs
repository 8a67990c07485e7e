/*
 * Numeric rule condition on a profile key value. Execute reads the item's tracking field, takes
 * the matching key's value from its profiles and hands it to the inherited comparison.
 * GetQueryExpression instead builds an index query, for which GetTypedFieldValueExpression first
 * sets FieldName from the key item and its parent profile. Both paths depend on the DMS
 * conditional renderings license feature: when it is disabled, Execute compares 0 and the query
 * expression is the constant true.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Documents;
using Aldevel.SearchProvider.Licensing;
using Sitecore.Diagnostics;
using Sitecore.Rules;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Rules.Conditions.Analytics
{
  /// <summary>
  /// Profile key condition
  /// </summary>
  /// <typeparam name="T">Item rule context type.</typeparam>
  [SuppressMessage("Microsoft.Design", "CA1001", MessageId = "Aldevel.UI.Rules.Conditions.Analytics.ProfileKeyCondition`1._SitecoreHelper", Justification = "Sitecore class.")]
  [SuppressMessage("Microsoft.Design", "CA1001", MessageId="Aldevel.UI.Rules.Conditions.Analytics.ProfileKeyCondition`1._LicenseManger", Justification ="WeÂ´re using a singleton")]
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "It's only injected classes")]
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ProfileKeyCondition<T> : NumericalFieldCondition<T> where T : RuleContext
  {
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly ILicenseManager m_LicenseManager;
    private readonly ISitecoreContext m_SitecoreContext;

    /// <summary>
    /// Gets or sets the ID of the visitor's profile key.
    /// </summary>
    /// <value>The profile key ID.</value>
    public string ProfileKeyID { get; set; }
    

    /// <summary>
    /// Parameterless constructor uses the license manager singleton and a new context wrapper; the
    /// other constructor lets both be supplied.
    /// </summary>
    public ProfileKeyCondition()
    {
      m_Logger.TraceEntering("ProfileKeyCondition");
      this.m_LicenseManager = LicenseManagerSingleton.LicenseManager;
      this.m_SitecoreContext = new SitecoreContextWrapper();
      m_Logger.TraceExiting("ProfileKeyCondition");
    }

    public ProfileKeyCondition(ILicenseManager p_LicenseManager, ISitecoreContext p_SitecoreContext)
    {
      m_Logger.TraceEntering("ProfileKeyCondition");

      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

      this.m_LicenseManager = p_LicenseManager;
      this.m_SitecoreContext = p_SitecoreContext;
      m_Logger.TraceExiting("ProfileKeyCondition");
    }

    /// <summary>
    /// Determines whether the item's value for the <code>ProfileKeyID</code> profile key matches the condition.
    /// </summary>
    /// <remarks>
    ///   <remarks>
    ///     static - This cannot be static to be able to unit test.
    ///   </remarks>
    /// </remarks>
    /// <param name="p_RuleContext">Sitecore rule context.</param>
    /// <returns><c>true</c> if the condition is respected; otherwise <c>false</c>.</returns>
    protected override bool Execute(T p_RuleContext)
    {
      m_Logger.TraceEntering("Execute");
      // Stays 0 when there is no item, no license, no valid tracking field or no matching key, so
      // the comparison then runs against 0.
      int result = 0;

      if (p_RuleContext.Item != null && this.m_LicenseManager.IsFeatureEnabled(LicenseFeature.DmsConditionalRenderings))
      {
        ITrackingField field = new FieldFactory(new Framework.Items.ItemWrapper(p_RuleContext.Item)).GetTrackingField();

        if (field != null && field.IsValid)
        {
          // If several profiles hold the key, the last one enumerated sets the result.
          foreach (IContentProfile profile in field.Profiles)
          {
            // Key IDs are matched case-insensitively; SingleOrDefault throws if one profile holds
            // the same key ID more than once.
            IContentProfileKey key = profile.Keys.SingleOrDefault(k => k.ID.Equals(ProfileKeyID, StringComparison.OrdinalIgnoreCase));
            if (key != null)
            {
              result = (int)key.Value;
            }
          }
        }
      }
      m_Logger.TraceExiting("Execute");
      // The inherited GetResultAccordingToFieldValue applies the rule's numeric comparison to the
      // value found, or to 0.
      return GetResultAccordingToFieldValue(result);
    }

    public override Expression GetQueryExpression(ConditionContext p_Context)
    {
      m_Logger.TraceEntering("GetQueryExpression");

      // With the feature disabled, the constant true leaves the combined index query unfiltered by
      // this condition.
      var query = this.m_LicenseManager.IsFeatureEnabled(LicenseFeature.DmsConditionalRenderings) ?
          base.GetQueryExpression(p_Context) :
          Expression.Constant(true);

      m_Logger.TraceExiting("GetQueryExpression");
      return query;
    }

    protected override Expression GetTypedFieldValueExpression(ConditionContext p_Context)
    {
      m_Logger.TraceEntering("GetTypedFieldValueExpression");
      var database = m_SitecoreContext.GetCurrentDatabase();
      // ProfileKeyID is looked up as an item ID in the current context database.
      var keyItem = database.GetItem(ProfileKeyID);
      // The key item's parent supplies the profile name used in the index field name.
      string profileName = database.GetItem(keyItem.ParentID).Name;
      // FieldName is set before the base call, since the base builds its field expression after
      // this assignment; it is rebuilt each time the expression is requested.
      FieldName = AnalyticsFieldNameFormatter.GetProfileKeyField(profileName, keyItem.Name);

      m_Logger.TraceExiting("GetTypedFieldValueExpression");
      return base.GetTypedFieldValueExpression(p_Context);
    }
  }
}
