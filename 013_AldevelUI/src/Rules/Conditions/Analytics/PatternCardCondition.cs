using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;
using Sitecore.Diagnostics;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;

namespace Aldevel.UI.Rules.Conditions.Analytics
{
  [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
    MessageId = "string", Justification = "Sitecore class.")]
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class PatternCardCondition<T> : WhenCondition<T>, IAldevelCondition<T> where T : RuleContext
  {
    private readonly ILicenseManager m_LicenseManager;
    private readonly ISitecoreContext m_SitecoreContext;
    private readonly ITracker m_Tracker;

    /// <summary>
    /// Gets or sets the name of the pattern.
    /// </summary>
    /// <value>The name of the pattern.</value>
    public string PatternName { get; set; }

    /// <summary>
    /// Gets or sets the profile card ID.
    /// </summary>
    /// <value>The profile card ID.</value>
    public string ProfileCardID { get; set; }

    public string ProfileName { get; set; }

    public PatternCardCondition()
    {
      m_LicenseManager = LicenseManagerSingleton.LicenseManager;
      m_SitecoreContext = new SitecoreContextWrapper();
      m_Tracker = TrackerProvider.GetTracker();
    }

    /// <summary>
    /// All three dependencies are required; the parameterless constructor uses the license
    /// singleton, the context wrapper and the tracker provider.
    /// </summary>
    public PatternCardCondition(ILicenseManager p_LicenseManager, ISitecoreContext p_SitecoreContext, ITracker p_SitecoreTracker)
    {
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_SitecoreTracker, () => p_SitecoreTracker);

      m_LicenseManager = p_LicenseManager;
      m_SitecoreContext = p_SitecoreContext;
      m_Tracker = p_SitecoreTracker;
    }

    /// <summary>
    /// Determines whether the pattern of the visitor's <code>ProfileName</code> profile matches the <code>PatternName</code>.
    /// </summary>
    /// <param name="p_RuleContext">Sitecore rule context.</param>
    /// <returns><c>true</c> if the condition is respected; otherwise <c>false</c>.</returns>
    protected override bool Execute(T p_RuleContext)
    {
      return VisitorPatternMatchesConditionProfile();
    }

    #region Public Members

    /// <summary>
    /// Get the expression tree for this condition. This will be combined with other conditions to query the index.
    /// </summary>
    /// <param name="p_Context">A context containing the item being rendered, as well as the query expression coming from any containing conditions.</param>
    /// <returns>Expression representing the condition.</returns>
    public Expression GetQueryExpression(ConditionContext p_Context)
    {
      Precondition.NotNull(p_Context, () => p_Context);

      // Only a visitor whose pattern matches contributes a field filter; otherwise the query is
      // the constant true, which leaves the surrounding query unrestricted.
      if (VisitorPatternMatchesConditionProfile())
      {
        // ProfileCardID must resolve to an item in the current database, or reading its Name
        // throws.
        var profile = m_SitecoreContext.GetCurrentDatabase().GetItem(ProfileCardID);
        // The index field is named from ProfileName, while the compared value is the name of the
        // profile card item.
        return Expression.Equal(SitecoreUtilities.GetFieldIndexerExpression(p_Context.ParameterExpression, AnalyticsFieldNameFormatter.GetProfileCardNameField(this.ProfileName)), Expression.Constant(profile.Name));
      }

      return Expression.Constant(true);
    }

    /// <summary>
    /// No validation is done, so nothing is ever added to the report.
    /// </summary>
    public void ValidateCondition(ErrorReport p_Report)
    {
    }

    public RuleCondition<T> GetWrappedCondition()
    {
      return this;
    }

    #endregion

    #region Internal Helpers

    /// <summary>
    /// Determines whether the pattern of the visitor's <code>ProfileName</code> profile equals the <code>PatternName</code>.
    /// </summary>
    /// <returns><c>true</c> if the visitor profile matches the pattern; otherwise <c>false</c>.</returns>
    private bool VisitorPatternMatchesConditionProfile()
    {
      var profile = m_Tracker.GetProfile(ProfileName);

      // The license check comes first in the conjunction, but the profile lookup above has already
      // run. A missing profile gives false rather than a null reference.
      return m_LicenseManager.IsFeatureEnabled(LicenseFeature.DmsConditionalRenderings) &&
         profile != null && profile.PatternName.EqualsIgnoreCase(PatternName);
    }

    #endregion

  }
}
