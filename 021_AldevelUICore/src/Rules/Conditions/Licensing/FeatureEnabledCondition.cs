/*
 * Lets a rule test whether a named license feature is enabled. Execute parses Feature
 * case-insensitively into the LicenseFeature enum and asks the license manager. An unparseable
 * name is logged as an error and treated as disabled. The inherited string operator is not
 * consulted.
 */
namespace Aldevel.UI.Core.Rules.Conditions.Licensing
{
  using System;
  using System.Reflection;
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Log;
  using Aldevel.SearchProvider.Licensing;
  using Sitecore.Rules;
  using Sitecore.Rules.Conditions;

  /// <summary>
  /// Tells if a Aldevel module is enabled.
  /// </summary>
  /// <typeparam name="T">The Sitecore <see cref="RuleContext"/></typeparam>
  public class FeatureEnabledCondition<T> : StringOperatorCondition<T> where T : RuleContext
  {
    private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ILicenseManager m_LicenseManager;

    public FeatureEnabledCondition()
    {
      this.m_LicenseManager = LicenseManagerSingleton.LicenseManager;
    }

    public FeatureEnabledCondition(ILicenseManager p_LicenseManager)
    {
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
      this.m_LicenseManager = p_LicenseManager;
    }

    public string Feature { get; set; }

    protected override bool Execute(T p_RuleContext)
    {
      this.m_Logger.TraceEntering("Execute");

      Precondition.NotNull(p_RuleContext, () => p_RuleContext);

      var featureIsEnabled = false;
      LicenseFeature feature;
      // Example: "dmsconditionalrenderings" parses to DmsConditionalRenderings because case is
      // ignored; a null or misspelled name fails to parse and takes the error branch.
      if (Enum.TryParse(this.Feature, true, out feature))
      {
        if (this.m_LicenseManager.IsFeatureEnabled(feature))
        {
          featureIsEnabled = true;
        }
      }
      else
      {
        this.m_Logger.Error(string.Format("Trying to validate the feature {0} that doesn't exist. Feature will be considered as disabled.", this.Feature));
      }

      this.m_Logger.TraceExiting("Execute");
      return featureIsEnabled;
    }
  }
}
