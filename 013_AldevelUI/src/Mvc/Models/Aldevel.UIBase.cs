/*
 * Supplies rendering models for search components. A base model reads rendering parameters,
 * license features, analytics settings and rule fields, and validates itself into a cached error
 * report. Facet, facet-range and search models add their own parameter-backed properties and
 * checks on top of it. A model is built either from a configuration object holding every helper,
 * or through the parameterless constructor followed by Initialize(Rendering), which creates
 * default helpers itself. Most properties read parameters on each access, but the filter and
 * boosting rules, the date-field flag and the validation report are computed once and kept for the
 * instance's lifetime.
 */
namespace Aldevel.UI.Mvc.Models
{
    using Aldevel.AbstractLayer.FieldManagement;
    using Aldevel.Framework;
    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Configuration;
    using Aldevel.Framework.Exceptions;
    using Aldevel.Framework.Items;
    using Aldevel.Framework.Log;
    using Aldevel.Framework.Renderings;
    using Aldevel.Framework.Sites;
    using Aldevel.Framework.Utils;
    using Aldevel.SearchProvider.ContentSearch;
    using Aldevel.SearchProvider.Licensing;
    using Aldevel.UI;
    using Aldevel.UI.Analytics;
    using Aldevel.UI.Expressions;
    using Aldevel.UI.Extensions;
    using Aldevel.UI.Helpers;
    using Aldevel.UI.Rules;
    using Sitecore.ContentSearch;
    using Sitecore.Mvc.Presentation;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Web;
    
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public abstract class BaseModel : IBaseModel, IRenderingModel, IComponentModel, IAnalyticsSearchModel, IAldevelFieldTranslator
    {
        /// <summary>
        /// Sets only the license manager and labels; every other helper stays null until
        /// Initialize(Rendering) runs, so properties that read parameters must not be used before
        /// that call.
        /// </summary>
        public BaseModel()
        {
            this.LicenseManager = LicenseManagerSingleton.LicenseManager;
            this.Labels = LocalizedStringFetcherFactory.GetDefault();
        }
        
        /// <summary>
        /// Wraps the given rendering and helpers with default analytics, context, rules, index and
        /// field-handler helpers and the shared license manager, then defers to the configuration
        /// constructor.
        /// </summary>
        public BaseModel(IRendering p_Rendering, IFieldHelper p_FieldHelper, IParametersHelper p_ParametersHelper, ILocalizedStringFetcher p_LocalizedStringFetcher) : 
                this(new BaseModelConfiguration(p_Rendering, p_FieldHelper, p_ParametersHelper, p_LocalizedStringFetcher, LicenseManagerSingleton.LicenseManager, new AnalyticsModel(), new SitecoreContextWrapper(), new RulesHelper(), new AldevelIndexConfigurationFactory(new Aldevel.Framework.Databases.SitecoreFactoryWrapper()), new AldevelIndexFetcher(), new FieldsHandlerUtilityFactory()))
        {
        }
        
        /// <summary>
        /// Builds the same defaults as the public constructor, but takes the license manager as an
        /// argument instead of the shared one.
        /// </summary>
        internal BaseModel(IRendering p_Rendering, IFieldHelper p_FieldHelper, IParametersHelper p_ParametersHelper, ILocalizedStringFetcher p_LocalizedStringFetcher, ILicenseManager p_LicenseManager) : 
                this(new BaseModelConfiguration(p_Rendering, p_FieldHelper, p_ParametersHelper, p_LocalizedStringFetcher, p_LicenseManager, new AnalyticsModel(), new SitecoreContextWrapper(), new RulesHelper(), new AldevelIndexConfigurationFactory(new Aldevel.Framework.Databases.SitecoreFactoryWrapper()), new AldevelIndexFetcher(), new FieldsHandlerUtilityFactory()))
        {
        }
        
        /// <summary>
        /// The license manager and helpers are assigned before TrySetIndexConfiguration runs, and
        /// the Initialize hook runs last, once every helper is in place.
        /// </summary>
        public BaseModel(BaseModelConfiguration p_BaseModelConfiguration)
        {
            Precondition.NotNull(p_BaseModelConfiguration, () => p_BaseModelConfiguration);
            this.AnalyticsModel = p_BaseModelConfiguration.AnalyticsModel;
            this.BoundRendering = p_BaseModelConfiguration.Rendering;
            this.FieldHelper = p_BaseModelConfiguration.FieldHelper;
            this.ParametersHelper = p_BaseModelConfiguration.ParametersHelper;
            this.Labels = p_BaseModelConfiguration.LocalizedStringFetcher;
            this.LicenseManager = p_BaseModelConfiguration.LicenseManager;
            this.SitecoreContext = p_BaseModelConfiguration.SitecoreContext;
            this.RulesHelper = p_BaseModelConfiguration.RulesHelper;
            this.TrySetIndexConfiguration(p_BaseModelConfiguration);
            this.AldevelIndexFetcher = p_BaseModelConfiguration.AldevelIndexFetcher;
            // This virtual call is made from the constructor, so an override in a derived class
            // runs before that class's own constructor body, while fields such as the facet
            // options writers are still unset.
            this.Initialize(this.BoundRendering);
        }
        
        protected IAldevelIndexFetcher AldevelIndexFetcher { get; private set; }
        
        protected IFieldHelper FieldHelper { get; private set; }
        
        protected IParametersHelper ParametersHelper { get; private set; }
        
        protected ISitecoreContext SitecoreContext { get; private set; }
        
        protected IRulesHelper RulesHelper { get; private set; }
        
        /// <summary>
        /// Cache for FilterRules; null means not yet computed, and once set it is never reset for
        /// this instance.
        /// </summary>
        private IEnumerable<AldevelRule<Sitecore.Rules.RuleContext>> m_FilterRules;
        
        private IEnumerable<AldevelRule<Sitecore.Rules.RuleContext>> m_BoostingRules;
        
        public IAnalyticsModel AnalyticsModel { get; private set; }
        
        public IRendering BoundRendering { get; private set; }

        /// <summary>
        /// Used by validators and messages; every constructor path sets it, including the
        /// parameterless one.
        /// </summary>
        public ILocalizedStringFetcher Labels { get; internal set; }
        
        public ILicenseManager LicenseManager { get; internal set; }
        
        /// <summary>
        /// One logger for the class, shared by ValidateModel and TrySetIndexConfiguration.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// True if either tracking source is on; Sitecore tracking also needs the Usage license
        /// feature, Aldevel tracking does not.
        /// </summary>
        public bool AnalyticsEnabled
        {
            get
            {
                return this.SitecoreAnalyticsEnabled || this.AldevelAnalyticsEnabled;
            }
        }

        /// <summary>
        /// Parsed from the BoostExpressionRules parameter on first access and cached. Without the
        /// EmbeddedContentVPC license feature, the parameter is never read and an empty sequence is
        /// cached instead.
        /// </summary>
        public IEnumerable<AldevelRule<Sitecore.Rules.RuleContext>> BoostingRules
        {
            get
            {
                if (this.m_BoostingRules == null)
                {
                    this.m_BoostingRules = this.LicenseManager.IsFeatureEnabled(LicenseFeature.EmbeddedContentVPC) ? this.GetRulesField("BoostExpressionRules") : Enumerable.Empty<AldevelRule<Sitecore.Rules.RuleContext>>();
                }

                return this.m_BoostingRules;
            }
        }

        /// <summary>
        /// Passes the EnableAldevelUsageAnalytics parameter and the current context to the
        /// analytics model, which makes the decision; unlike SitecoreAnalyticsEnabled, no license
        /// feature is checked here.
        /// </summary>
        public virtual bool AldevelAnalyticsEnabled
        {
            get
            {
                return this.AnalyticsModel.AreAnalyticsEnabled(this.ParametersHelper.GetBoolParam("EnableAldevelUsageAnalytics"), this.SitecoreContext);
            }
        }

        /// <summary>
        /// Uses the same lazy, license-gated pattern as BoostingRules, but reads the
        /// FilterExpressionRules parameter.
        /// </summary>
        public IEnumerable<AldevelRule<Sitecore.Rules.RuleContext>> FilterRules
        {
            get
            {
                if (this.m_FilterRules == null)
                {
                    this.m_FilterRules = this.LicenseManager.IsFeatureEnabled(LicenseFeature.EmbeddedContentVPC) ? this.GetRulesField("FilterExpressionRules") : Enumerable.Empty<AldevelRule<Sitecore.Rules.RuleContext>>();
                }

                return this.m_FilterRules;
            }
        }

        /// <summary>
        /// Stays null when TrySetIndexConfiguration swallows a CesUnavailableException, so readers
        /// must handle a missing configuration.
        /// </summary>
        public AldevelIndexConfiguration Configuration { get; private set; }

        public virtual string GetAnalyticsEndpoint()
        {
            return this.AnalyticsModel.GetAnalyticsEndpoint();
        }

        public string GetAnalyticsCurrentPageFullPath()
        {
            return this.AnalyticsModel.GetAnalyticsCurrentPageFullPath(this.SitecoreContext);
        }

        public string GetAnalyticsCurrentPageName()
        {
            return this.AnalyticsModel.GetAnalyticsCurrentPageName(this.SitecoreContext);
        }

        public string GetAnalyticsCurrentSiteName()
        {
            return this.AnalyticsModel.GetAnalyticsCurrentSiteName(this.SitecoreContext);
        }

        public string GetAnalyticsUser()
        {
            return this.AnalyticsModel.GetAnalyticsUserName();
        }

        public virtual string Id => this.ParametersHelper.GetStringParam("ItemId");

        /// <summary>
        /// All three flags read the same cached report from ValidateModel, so whichever is read
        /// first runs validation and the others reuse its result.
        /// </summary>
        public bool IsConfigured => this.ValidateModel().IsValid;
        
        public bool HasErrors => this.ValidateModel().HasErrors;
        
        public bool HasWarnings => this.ValidateModel().HasWarnings;

        public IRenderingParameters Parameters => this.ParametersHelper.RawParameters;

        public bool SitecoreAnalyticsEnabled
        {
            get
            {
                return this.LicenseManager.IsFeatureEnabled(LicenseFeature.Usage) && this.AnalyticsModel.AreAnalyticsEnabled(this.ParametersHelper.GetBoolParam("EnableSitecoreAnalytics"), this.SitecoreContext);
            }
        }

        /// <summary>
        /// Returns an empty string when the Usage license feature is off, even if the parameter is
        /// set.
        /// </summary>
        public string SitecoreAnalyticsRestUri
        {
            get
            {
                return this.LicenseManager.IsFeatureEnabled(LicenseFeature.Usage) ? this.ParametersHelper.GetStringParam("SitecoreAnalyticsRestUri") : "";
            }
        }

        public bool IsInPageEditor => this.SitecoreContext.IsEditingInPageEditor();
        
        public bool IsUserAnonymous => !this.SitecoreContext.IsCurrentUserAuthenticated();
        
        /// <summary>
        /// Returns false while ParametersHelper is still null, so ValidateModel and its catch block
        /// can read it on a model that has not been initialized yet.
        /// </summary>
        public bool ThrowExceptionOnValidationError
        {
            get
            {
                return this.ParametersHelper != null && this.ParametersHelper.GetBoolParam("ThrowExceptionOnValidationError");
            }
        }
        
        /// <summary>
        /// Wraps the rendering, rebuilds the helpers from it, then calls the overridable Initialize
        /// hook, which therefore sees the new helpers.
        /// </summary>
        public void Initialize(Sitecore.Mvc.Presentation.Rendering p_Rendering)
        {
            Precondition.NotNull(p_Rendering, () => p_Rendering);
            this.BoundRendering = new RenderingWrapper(p_Rendering);
            // Without the EmbeddedContentList feature, the data source is cleared before helpers
            // are built, so the parameters helper and GetUniqueID never see it.
            if (!this.LicenseManager.IsFeatureEnabled(LicenseFeature.EmbeddedContentList))
            {
                this.BoundRendering.DataSource = "";
                this.BoundRendering.DataSourceItem = null;
            }

            this.InitializeHelpers(this.BoundRendering);
            this.Initialize(this.BoundRendering);
        }
        
        /// <summary>
        /// Both overloads resolve the name against the bound rendering's item converted to an
        /// indexable, so BoundRendering and its Item must already be set; an empty name fails the
        /// precondition.
        /// </summary>
        public string ToAldevelFieldName(string p_SitecoreField)
        {
            Precondition.NotEmpty(p_SitecoreField, () => p_SitecoreField);
            return this.FieldHelper.ToAldevelFieldName(this.BoundRendering.Item.ToIndexable(), p_SitecoreField);
        }
        
        public string ToAldevelFieldName(string p_SitecoreField, bool p_UsePrefix)
        {
            Precondition.NotEmpty(p_SitecoreField, () => p_SitecoreField);
            return this.FieldHelper.ToAldevelFieldName(this.BoundRendering.Item.ToIndexable(), p_SitecoreField, p_UsePrefix);
        }
        
        /// <summary>
        /// Runs once per instance and caches the report, so later calls return it unchanged even if
        /// parameters change. If InitializeHelpers has already created a report after a setup
        /// failure, that report is returned as is and none of these checks run.
        /// </summary>
        public virtual ErrorReport ValidateModel()
        {
            if (this.m_ErrorReport == null)
            {
                this.m_ErrorReport = new ErrorReport();
                try
                {
                    this.ValidateIdIsNotToken(this.m_ErrorReport);
                    SearchIndexValidator searchIndexValidator = new SearchIndexValidator(this.Labels, this.AldevelIndexFetcher);
                    searchIndexValidator.ValidateSearchIndexIsInitialized(this.m_ErrorReport, this.BoundRendering.Item.ToIndexable(), this.ThrowExceptionOnValidationError);
                    // Rule checks are skipped once any error exists, such as a token ID or an
                    // uninitialized index, so the lazy rule parsing is never triggered in that
                    // case.
                    if (!this.m_ErrorReport.HasErrors)
                    {
                        RulesValidator rulesValidator = new RulesValidator(this.Labels);
                        rulesValidator.ValidateFilterRules(this.m_ErrorReport, this.FilterRules);
                        rulesValidator.ValidateBoostingRules(this.m_ErrorReport, this.BoostingRules);
                    }

                    // Derived checks run even when earlier steps have added errors, so overrides
                    // must cope with a model that has missing pieces.
                    this.OnValidateModel(this.m_ErrorReport);
                }
                catch (Exception p_Exception)
                {
                    // The report keeps the generic error and stays cached, so later calls return
                    // it without retrying; the exception propagates only when
                    // ThrowExceptionOnValidationError is on.
                    BaseModel.s_Logger.Error("An unhandled exception occurred while validating the model.", p_Exception);
                    this.m_ErrorReport.AddError(this.Labels["Unable to validate the component"]);
                    if (this.ThrowExceptionOnValidationError)
                    {
                        throw p_Exception;
                    }
                }
            }

            return this.m_ErrorReport;
        }

        /// <summary>
        /// InitializeHelpers appends to this report or creates it after a failure, and
        /// ValidateModel validates only when it finds the field still null.
        /// </summary>
        private ErrorReport m_ErrorReport;
        
        /// <summary>
        /// Extension point called inside ValidateModel's try block, so an exception thrown here
        /// becomes the generic error entry.
        /// </summary>
        protected virtual void OnValidateModel(ErrorReport p_ErrorReport)
        {
        }
        
        /// <summary>
        /// Replaces every helper with a new default instance, so helpers passed in through a
        /// configuration are discarded when Initialize(Rendering) is called later; the parameters
        /// helper is built over the field helper created just before it.
        /// </summary>
        protected virtual void InitializeHelpers(IRendering p_Rendering)
        {
            try
            {
                this.AnalyticsModel = new AnalyticsModel();
                this.FieldHelper = new FieldHelper();
                this.ParametersHelper = new ParametersHelper(p_Rendering, this.FieldHelper);
                this.SitecoreContext = new SitecoreContextWrapper();
                this.RulesHelper = new RulesHelper();
                this.AldevelIndexFetcher = new AldevelIndexFetcher();
                // This configuration exists only to compute the index configuration; its fresh
                // analytics, context, rules and fetcher objects are not the ones stored on the
                // model.
                var configuration = new BaseModelConfiguration(p_Rendering, this.FieldHelper, this.ParametersHelper, this.Labels, this.LicenseManager, new AnalyticsModel(), new SitecoreContextWrapper(), new RulesHelper(), new AldevelIndexConfigurationFactory(new Aldevel.Framework.Databases.SitecoreFactoryWrapper()), new AldevelIndexFetcher(), new FieldsHandlerUtilityFactory());
                this.TrySetIndexConfiguration(configuration);
            }
            catch (Exception p_Exception)
            {
                // Any failure, including one rethrown by TrySetIndexConfiguration, becomes an
                // error entry instead of an exception, and helpers assigned before the failure
                // stay in place.
                this.m_ErrorReport = this.m_ErrorReport ?? new ErrorReport();
                this.m_ErrorReport.AddError(p_Exception.Message);
            }
        }

        /// <summary>
        /// Hook for derived models; called at the end of the configuration constructor and at the
        /// end of Initialize(Rendering).
        /// </summary>
        protected virtual void Initialize(IRendering p_Rendering)
        {
        }

        /// <summary>
        /// An ID such as "$uniqueId" is reported as an error; a null or empty ID is not reported
        /// here.
        /// </summary>
        private void ValidateIdIsNotToken(ErrorReport p_Report)
        {
            var id = this.Id;
            if (!string.IsNullOrEmpty(id) && id.StartsWith("$"))
            {
                p_Report.AddError(this.Labels["The Unique ID must not be a token. Edit the component properties to replace the token."]);
            }
        }

        /// <summary>
        /// Returns a new list on each call. A missing or empty parameter gives an empty list
        /// without calling the rules helper; otherwise the value is parsed against the current
        /// database.
        /// </summary>
        private IEnumerable<AldevelRule<Sitecore.Rules.RuleContext>> GetRulesField(string p_FieldName)
        {
            var rules = new List<AldevelRule<Sitecore.Rules.RuleContext>>();

            var fieldValue = this.ParametersHelper.GetStringParam(p_FieldName);
            if (!string.IsNullOrEmpty(fieldValue))
            {
                rules.AddRange(this.RulesHelper.ParseRules(this.SitecoreContext.GetCurrentDatabase(), fieldValue));
            }

            return rules;
        }

        /// <summary>
        /// Uses the first of these that applies: a non-empty parameter value, then the data source
        /// item's ID, then the fallback prefix followed by the rendering's unique ID. When
        /// Initialize(Rendering) has cleared the data source, the last branch is taken.
        /// </summary>
        protected string GetUniqueID(string p_ParameterName, string p_UniqueIdFallback)
        {
            var uniqueId = this.ParametersHelper.GetStringParam(p_ParameterName);
            if (string.IsNullOrEmpty(uniqueId))
            {
                uniqueId = this.BoundRendering.DataSourceItem != null ? this.BoundRendering.DataSourceItem.ID.ToStringSafeForRendering() : p_UniqueIdFallback + this.BoundRendering.RenderingUniqueId;
            }

            return uniqueId;
        }
        
        /// <summary>
        /// Tolerates only a TargetInvocationException whose inner exception is
        /// CesUnavailableException, which is logged as a warning and leaves Configuration
        /// unchanged. Any other wrapped error is rethrown, and exceptions of other types propagate
        /// untouched.
        /// </summary>
        private void TrySetIndexConfiguration(BaseModelConfiguration p_BaseModelConfiguration)
        {
            try
            {
                this.Configuration = p_BaseModelConfiguration.GetIndexConfiguration();
            }
            catch (TargetInvocationException p_Exception)
            {
                if (p_Exception.InnerException is CesUnavailableException)
                {
                    BaseModel.s_Logger.Warn("CES is unavailable, error will be treated later.");
                }
                else
                {
                    throw;
                }
            }
        }
    }
    
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FacetRangeModel : FacetModel, IFacetRangeModel, IFacetModel, IBaseFacetModel, IBaseModel, IRenderingModel, IComponentModel, IAnalyticsSearchModel, IAldevelFieldTranslator
    {
        /// <summary>
        /// Selector passed to the base GetIconCss overload to build this facet's icon CSS.
        /// </summary>
        private const string FACET_RANGE_CSS_SELECTOR = ".AldevelFacetRange";
        
        public FacetRangeModel()
        {
        }
        
        /// <summary>
        /// The base constructor runs first, including the Initialize hook, before this writer is
        /// checked and stored; a null writer fails the precondition.
        /// </summary>
        public FacetRangeModel(FacetRangeModelConfiguration p_FacetRangeModelConfiguration) : base(p_FacetRangeModelConfiguration)
        {
            Precondition.NotNull(p_FacetRangeModelConfiguration, () => p_FacetRangeModelConfiguration);
            Precondition.NotNull(p_FacetRangeModelConfiguration.InitializationOptionsWriter, () => p_FacetRangeModelConfiguration.InitializationOptionsWriter);
            this.InitializationOptionsWriter = p_FacetRangeModelConfiguration.InitializationOptionsWriter;
        }
        
        /// <summary>
        /// Kept separate from the base facet writer, so this class's
        /// GetJavaScriptInitializationOptions serializes through the range-specific writer.
        /// </summary>
        protected IJavaScriptWriter<IFacetRangeModel> InitializationOptionsWriter { get; set; }
        
        /// <summary>
        /// Falls back to "yyyy/MM/dd" when the FacetDateFormat parameter is null or empty; any
        /// non-empty value is returned without checks.
        /// </summary>
        public string DateFormat
        {
            get
            {
                var dateformat = this.ParametersHelper.GetStringParam("FacetDateFormat");
                if (!string.IsNullOrEmpty(dateformat))
                {
                    return dateformat;
                }

                return "yyyy/MM/dd";
            }
        }
        
        public string CustomRanges
        {
            get
            {
                return this.ParametersHelper.GetStringParam("FacetCustomRanges");
            }
        }
        
        public override string GetIconCss()
        {
            return this.GetIconCss(FacetRangeModel.FACET_RANGE_CSS_SELECTOR);
        }
        
        public override string GetJavaScriptInitializationOptions()
        {
            return this.InitializationOptionsWriter.GetJavaScriptObject(this);
        }
        
        /// <summary>
        /// Base checks run first, so a missing field name is reported before custom ranges;
        /// IsDateField, computed and cached on first use, tells the validator whether the ranges
        /// are dates.
        /// </summary>
        protected override void OnValidateModel(ErrorReport p_ErrorReport)
        {
            base.OnValidateModel(p_ErrorReport);
            Aldevel.UI.Mvc.Models.ModelValidators.FacetRangeModelValidator facetRangeModelValidator = new Aldevel.UI.Mvc.Models.ModelValidators.FacetRangeModelValidator(p_ErrorReport, this.Labels);
            facetRangeModelValidator.ValidateCustomRanges(this.CustomRanges, this.BoundRendering, this.IsDateField, true);
        }
        
        /// <summary>
        /// The base creates the helpers and the generic facet writer first, then this range writer
        /// is set; each writer is used only by its own class's override.
        /// </summary>
        protected override void InitializeHelpers(IRendering p_Rendering)
        {
            base.InitializeHelpers(p_Rendering);
            this.InitializationOptionsWriter = new FacetRangeModelOptionsWriter(new SitecoreContextWrapper());
        }
    }
    
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FacetModel : FacetBaseModel, IFacetModel, IBaseFacetModel, IBaseModel, IRenderingModel, IComponentModel, IAnalyticsSearchModel, IAldevelFieldTranslator
    {
        /// <summary>
        /// Used by InjectionDepth when the parameter does not parse as an integer.
        /// </summary>
        private const int DEFAULT_INJECTION_DEPTH = 1000;
        
        /// <summary>
        /// Null until IsDateField is first read, then holds the computed answer for the instance's
        /// lifetime.
        /// </summary>
        private bool? m_IsDateField;
        
        private IJavaScriptWriter<IFacetModel> m_InitializationOptionsWriter;
        
        public FacetModel()
        {
        }
        
        /// <summary>
        /// Stores the writer from the configuration; only the configuration itself is checked for
        /// null here.
        /// </summary>
        public FacetModel(FacetModelConfiguration p_FacetModelConfiguration) : base(p_FacetModelConfiguration)
        {
            Precondition.NotNull(p_FacetModelConfiguration, () => p_FacetModelConfiguration);
            this.m_InitializationOptionsWriter = p_FacetModelConfiguration.InitializationOptionsWriterBase;
        }
        
        public bool EnableTogglingOperator => this.ParametersHelper.GetBoolParam("FacetTogglingOperator");

        /// <summary>
        /// Copied into a new array on each read, so every access returns its own snapshot.
        /// </summary>
        public IEnumerable<string> AvailableSorts => this.ParametersHelper.GetListValuesParam("FacetAvailableSorts").ToArray();

        public override string Field => this.ParametersHelper.GetFacetItemParam("FacetField");

        public bool IgnoreAccents => this.ParametersHelper.GetBoolParam("FacetSearchIgnoreAccents");

        /// <summary>
        /// "250" gives 250, while an empty or non-numeric value such as "all" gives 1000; any value
        /// that parses, negatives included, is returned as is.
        /// </summary>
        public int InjectionDepth
        {
            get
            {
                int injectionDepth;
                if (!int.TryParse(this.ParametersHelper.GetListValueParam("FacetInjectionDepth"), out injectionDepth))
                {
                    injectionDepth = FacetModel.DEFAULT_INJECTION_DEPTH;
                }

                return injectionDepth;
            }
        }
        
        /// <summary>
        /// Computed lazily by GetIsDateField, so changing FacetField after the first read does not
        /// update it.
        /// </summary>
        public bool IsDateField
        {
            get
            {
                if (!this.m_IsDateField.HasValue)
                {
                    this.m_IsDateField = this.GetIsDateField();
                }
                return this.m_IsDateField.Value;
            }
        }
        
        public bool IsMultiValueField => this.ParametersHelper.GetBoolParam("FacetIsMultiValueField");

        public string LookupField => this.ParametersHelper.GetFieldParam("FacetLookupField");

        public string Sort => this.ParametersHelper.GetListValueParam("FacetSort");

        public bool UseAnd => this.ParametersHelper.GetBoolParam("FacetUseAnd");

        public IDictionary<string, string> FacetValueCaption => this.ParametersHelper.GetListNamesValuesParam("FacetValueCaption");

        public bool ShowIcon => this.ParametersHelper.GetBoolParam("FacetShowIcon");
        
        public virtual string GetJavaScriptInitializationOptions()
        {
            return this.m_InitializationOptionsWriter.GetJavaScriptObject(this);
        }

        /// <summary>
        /// Needs the base helpers in place first; the URL utilities come from a shared provider,
        /// and the writer replaces any writer given through configuration.
        /// </summary>
        protected override void InitializeHelpers(IRendering p_Rendering)
        {
            base.InitializeHelpers(p_Rendering);
            this.UrlUtilities = UrlUtilitiesProvider.GetInstance();
            this.m_InitializationOptionsWriter = new FacetModelOptionsWriter();
        }
        
        /// <summary>
        /// Adds an error when Field is empty, but validation continues with whatever the derived
        /// classes add.
        /// </summary>
        protected override void OnValidateModel(ErrorReport p_ErrorReport)
        {
            base.OnValidateModel(p_ErrorReport);
            if (string.IsNullOrEmpty(this.Field))
            {
                p_ErrorReport.AddError(this.Labels["The field name must be set."]);
            }
        }
        
        /// <summary>
        /// Maps the configured field name back to a Sitecore field name through the bound item,
        /// looks up that field's type in the item's database, and returns true only when a type is
        /// found and the field helper classifies it as a date. An empty Field returns false without
        /// any lookup.
        /// </summary>
        private bool GetIsDateField()
        {
            var isDateField = false;
            if (!string.IsNullOrEmpty(this.Field))
            {
                var sitecoreFieldName = this.FieldHelper.ToSitecoreFieldName(this.BoundRendering.Item.ToIndexable(), this.Field);
                string fieldType = this.FieldHelper.FindFieldTypeByName(this.BoundRendering.Item.Database, sitecoreFieldName);
                isDateField = !string.IsNullOrEmpty(fieldType) && this.FieldHelper.IsFieldDateType(fieldType);
            }
            return isDateField;
        }
    }
    
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SearchModel : SearchBaseModel, ISearchModel, ISearchBaseModel, IBaseModel, IRenderingModel, IComponentModel, IAnalyticsSearchModel, IAldevelFieldTranslator, IBaseSortModel, IExternalContentModel
    {
        private const string RECOMMENDATIONS_CSS_CLASS = "aldevel-recommendations";
        
        public SearchModel()
        {
        }
        
        /// <summary>
        /// Passes only the inner base configuration to the base constructor.
        /// </summary>
        public SearchModel(SearchModelConfiguration p_SearchModelConfiguration) : base(p_SearchModelConfiguration.SearchBaseModelConfiguration)
        {
        }
        
        public bool AutoTriggerQuery => ParametersHelper.GetBoolParam("AutoTriggerQuery");

        /// <summary>
        /// Infinite scroll hides both pagers. With infinite scroll off, PagerLocation Top shows
        /// only the top pager, and Both shows top and bottom.
        /// </summary>
        public bool DisplayBottomPager => !this.EnableInfiniteScroll && (this.PagerLocation == PagerLocation.Bottom || this.PagerLocation == PagerLocation.Both);

        public bool DisplayBreadcrumb => ParametersHelper.GetBoolParam("DisplayBreadcrumb");

        public bool DisplayDidYouMean => ParametersHelper.GetBoolParam("DisplayDidYouMean");

        public bool DisplayErrorReport => ParametersHelper.GetBoolParam("DisplayErrorReport");

        public bool DisplayFacets => ParametersHelper.GetBoolParam("DisplayFacets");

        public bool DisplayResultsPerPage => ParametersHelper.GetBoolParam("DisplayResultsPerPage");

        /// <summary>
        /// Shown only alongside facets: DisplayLogo on with DisplayFacets off gives false.
        /// </summary>
        public bool DisplayLogo => DisplayFacets && ParametersHelper.GetBoolParam("DisplayLogo");

        public bool DisplayQueryDuration => ParametersHelper.GetBoolParam("DisplayQueryDuration");

        public bool DisplayQuerySummary => ParametersHelper.GetBoolParam("DisplayQuerySummary");

        public bool DisplayResultList => ParametersHelper.GetBoolParam("DisplayResultList");

        public bool DisplayRecommendations => ParametersHelper.GetBoolParam("DisplayRecommendations");

        public bool DisplaySearchbox => ParametersHelper.GetBoolParam("DisplaySearchBox");

        public bool DisplaySorting => ParametersHelper.GetBoolParam("DisplaySorting");

        public bool DisplayTabs => ParametersHelper.GetBoolParam("DisplayTabs");

        public bool DisplayTopPager => !this.EnableInfiniteScroll && ((this.PagerLocation == PagerLocation.Top || this.PagerLocation == PagerLocation.Both));

        public bool EnableDidYouMeanAutoCorrection => ParametersHelper.GetBoolParam("DidYouMeanEnableAutoCorrection");

        public bool EnableHistory => ParametersHelper.GetBoolParam("EnableHistory");

        public bool EnableInfiniteScroll => ParametersHelper.GetBoolParam("EnableInfiniteScroll");

        public int ExcerptLength => ParametersHelper.GetIntParam("ExcerptLength");

        public int InfiniteScrollPageSize => ParametersHelper.GetIntParam("InfiniteScrollPageSize");

        /// <summary>
        /// Bottom is the default passed to the parameter helper for when no usable value is stored.
        /// </summary>
        public PagerLocation PagerLocation => ParametersHelper.GetListValueParamAsEnum("PagerLocation", PagerLocation.Bottom);

        public bool EnablePagerNavigationButton => ParametersHelper.GetBoolParam("PagerShowPreviousNext");

        /// <summary>
        /// Applies only when the query triggers automatically; with AutoTriggerQuery off this is
        /// always false.
        /// </summary>
        public bool HideUntilFirstQuery => this.AutoTriggerQuery && ParametersHelper.GetBoolParam("HideUntilFirstQuery");

        /// <summary>
        /// Returns the hiding class when facets are off, and an empty string otherwise.
        /// </summary>
        public string HideFacetSectionCssClass => (!this.DisplayFacets) ? "aldevel-facet-section-hide" : string.Empty;

        public int PagerNumberOfPages => ParametersHelper.GetIntParam("PagerNumberOfPages");

        public int PagerMaxNumberOfPages => ParametersHelper.GetIntParam("PagerMaxNumberOfPages");

        public bool QuerySummaryEnableSearchTips => ParametersHelper.GetBoolParam("QuerySummaryEnableSearchTips");

        public bool QuerySummaryOnlyDisplaySearchTips => ParametersHelper.GetBoolParam("QuerySummaryOnlyDisplaySearchTips");

        /// <summary>
        /// Returns the recommendations class only when DisplayRecommendations is on.
        /// </summary>
        public string SearchInterfaceCssClasses => (!this.DisplayRecommendations) ? string.Empty : SearchModel.RECOMMENDATIONS_CSS_CLASS;

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
    
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SearchModelConfiguration : object
    {
        public SearchBaseModelConfiguration SearchBaseModelConfiguration { get; private set; }
        
        /// <summary>
        /// Folds the separate arguments into a BaseModelConfiguration nested inside a new
        /// SearchBaseModelConfiguration. The writer is converted with an as-cast, so a writer that
        /// does not also implement the base-model writer interface arrives there as null.
        /// </summary>
        [Obsolete("Use the \"SearchModelConfiguration(SearchBaseModelConfiguration)\" constructor instead.")]
        public SearchModelConfiguration(IRendering p_Rendering, IFieldHelper p_FieldHelper, IParametersHelper p_ParametersHelper, ILocalizedStringFetcher p_LocalizedStringFetcher, IAnalyticsModel p_AnalyticsModel, ISitecoreContext p_SitecoreContext, ISitecoreHelper p_SitecoreHelper, IRulesHelper p_RulesHelper, IJavaScriptWriter<ISearchModel> p_InitializationOptionsWriter, ITrackerFacade p_Tracker, ISiteContextFactory p_SiteContextFactory, IExpressionBuilderFactory p_ExpressionBuilderFactory, ISearchResultsHelper p_SearchResultsHelper, ILicenseManager p_LicenseManager, IUiPropertiesHelper p_UiPropertiesHelper, IAldevelIndexConfigurationFactory p_ConfigurationFactory, IAldevelIndexFetcher p_AldevelIndexFetcher, IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory) : this(new SearchBaseModelConfiguration(p_SearchResultsHelper, p_Tracker, p_UiPropertiesHelper, p_InitializationOptionsWriter as IJavaScriptWriter<ISearchBaseModel>, p_ExpressionBuilderFactory, p_SitecoreHelper, new BaseModelConfiguration(p_Rendering, p_FieldHelper, p_ParametersHelper, p_LocalizedStringFetcher, p_LicenseManager, p_AnalyticsModel, p_SitecoreContext, p_RulesHelper, p_ConfigurationFactory, p_AldevelIndexFetcher, p_FieldsHandlerUtilityFactory)))
        {
        }

        /// <summary>
        /// Requires a non-null base configuration and stores it unchanged for SearchModel to pass
        /// to its base constructor.
        /// </summary>
        public SearchModelConfiguration(SearchBaseModelConfiguration p_SearchBaseModelConfiguration)
        {
            Precondition.NotNull(p_SearchBaseModelConfiguration, () => p_SearchBaseModelConfiguration);
            this.SearchBaseModelConfiguration = p_SearchBaseModelConfiguration;
        }
    }
}
