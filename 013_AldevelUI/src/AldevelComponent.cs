/*
 * Shared base for the obsolete Web Forms search controls. The non-generic class sets up a
 * localized label fetcher, builds the common model configuration, and turns the current model's
 * validation into an error report. It reaches the model only through a virtual hook, which returns
 * null here. The generic subclass keeps a typed Model property and returns it through that hook,
 * so derived controls only need to assign Model.
 */
using System;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.UI.Mvc.Models;
using Aldevel.AbstractLayer.FieldManagement;


namespace Aldevel.UI
{
    [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
    public abstract class AldevelComponent : AldevelUserControl
    {
        protected ILocalizedStringFetcher Labels { get; private set; }

        protected AldevelComponent()
        {
            // Filled once per instance at construction, so derived controls can pass Labels into
            // configurations without creating another fetcher.
            Labels = LocalizedStringFetcherFactory.GetDefault();
        }

        /// <summary>
        /// Returns the model being used in the component. <br/>
        /// Can return null if no model has been set
        /// </summary>
        protected virtual IComponentModel GetModel()
        {
            return null;
        }

        protected BaseModelConfiguration GetBaseModelConfiguration()
        {
            // Every call builds new helper, analytics, rules, index and field-handler instances.
            // The label fetcher here is a new SitecoreLocalizedStringFetcher, not the Labels
            // property.
            return new BaseModelConfiguration(Rendering, FieldHelper, ParametersHelper, new SitecoreLocalizedStringFetcher(), LicenseManager,
                                              new AnalyticsModel(), SitecoreContext, new Helpers.RulesHelper(),
                                              new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()), new AldevelIndexFetcher(),
                                              new FieldsHandlerUtilityFactory());
        }

        /// <summary>
        /// Fetches the configuration report of the model associated to this component.
        /// </summary>
        public ErrorReport GetConfigurationReport()
        {
            var model = GetModel();
            // When no model has been assigned yet, an empty report is returned instead of
            // throwing.
            return model == null ? new ErrorReport() : model.ValidateModel();
        }
    }

    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public abstract class AldevelComponent<TModel> : AldevelComponent where TModel : IBaseModel
    {
        public TModel Model { get; protected set; }

        protected override IComponentModel GetModel()
        {
            return Model;
        }
    }
}
