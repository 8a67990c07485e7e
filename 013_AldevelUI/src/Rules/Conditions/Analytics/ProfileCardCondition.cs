using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Documents;
using Aldevel.SearchProvider.Licensing;
using Sitecore.Diagnostics;
using Sitecore.Rules;
using Sitecore.Rules.Conditions;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Rules.Conditions.Analytics
{
  /// <summary>
  /// Profile card condition.
  /// </summary>
  /// <typeparam name="T">Item rule context type.</typeparam>
  [SuppressMessage("Microsoft.Design", "CA1001", MessageId = "Aldevel.UI.Rules.Conditions.Analytics.ProfileCardCondition`1._SitecoreHelper", Justification = "Sitecore class.")]
  [SuppressMessage("Microsoft.Design", "CA1001", MessageId="Aldevel.UI.Rules.Conditions.Analytics.ProfileKeyCondition`1._LicenseManger", Justification ="WeÂ´re using a singleton")]
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ProfileCardCondition<T> : WhenCondition<T>, IAldevelCondition<T> where T : RuleContext
  {
    private readonly ILicenseManager m_LicenseManager;
    private readonly ISitecoreContext m_SitecoreContext;

    /// <summary>
    /// Gets or sets the profile card ID.
    /// </summary>
    /// <value>The profile card ID.</value>
    public string ProfileCardID { get; set; }

    /// <summary>
    /// Chains to the injecting constructor so that the null checks also apply to the defaults.
    /// </summary>
    public ProfileCardCondition()
      : this(LicenseManagerSingleton.LicenseManager, new SitecoreContextWrapper())
    {
    }

    public ProfileCardCondition(ILicenseManager p_LicenseManager, ISitecoreContext p_SitecoreContext)
    {
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

      this.m_LicenseManager = p_LicenseManager;
      this.m_SitecoreContext = p_SitecoreContext;
    }

    /// <summary>
    /// Determines whether a profile card stored on the item matches the <code>ProfileCardID</code>.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     static - This cannot be static to be able to unit test.
    ///   </para>
    /// </remarks>
    /// <param name="p_RuleContext">Sitecore rule context.</param>
    /// <returns><c>true</c> if the condition is respected; otherwise <c>false</c>.</returns>
    protected override bool Execute(T p_RuleContext)
    {
      bool result = false;

      // A null item or a disabled license feature makes the condition false.
      if (p_RuleContext.Item != null && this.m_LicenseManager.IsFeatureEnabled(LicenseFeature.DmsConditionalRenderings))
      {
        ITrackingField field = new FieldFactory(new Framework.Items.ItemWrapper(p_RuleContext.Item)).GetTrackingField();

        //Check if the analytics data appear on the item since it depends on the //index is there.
        if (field != null && field.IsValid)
        {
          // Only profiles that have a profile card are searched; a single matching card ID in any
          // of them is enough.
          result = field.Profiles
            .Where(profile => profile.HasProfileCard)
            .Any(profile => AnyProfileCardMatchesWithId(profile, ProfileCardID));
        }
      }

      return result;
    }

    private bool AnyProfileCardMatchesWithId(IContentProfile p_ContentProfile, string p_ProfileCardID)
    {
      

      // Each ID is compared through its string form, case-insensitively, against ProfileCardID.
      return p_ContentProfile.GetAllProfileCardIds()
              .Any(profileCardId => profileCardId.ToString().EqualsIgnoreCase(p_ProfileCardID));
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

      Expression result;

      if (this.m_LicenseManager.IsFeatureEnabled(LicenseFeature.DmsConditionalRenderings))
      {
        var database = m_SitecoreContext.GetCurrentDatabase();
        var profileCard = database.GetItem(ProfileCardID);
        // The profile is two levels above the card: card, then its parent, then that item's
        // parent, whose name is used. Any missing ancestor makes this throw.
        string profileName = database.GetItem(database.GetItem(profileCard.ParentID).ParentID).Name;
        // The index is matched on the card name, while Execute matches on card IDs.
        result = Expression.Equal(SitecoreUtilities.GetFieldIndexerExpression(p_Context.ParameterExpression, AnalyticsFieldNameFormatter.GetProfileCardNameField(profileName)), Expression.Constant(profileCard.Name));
      }
      else
      {
        result = Expression.Constant(true);
      }

      return result;
    }

    /// <summary>
    /// No validation is done; the report is left untouched.
    /// </summary>
    public void ValidateCondition(ErrorReport p_Report)
    {
    }

    public RuleCondition<T> GetWrappedCondition()
    {
      return this;
    }

    #endregion
  }
}
