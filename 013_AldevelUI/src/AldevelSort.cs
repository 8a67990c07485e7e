/*
 * After the base load, builds the control's sort model. Its configuration bundles the inherited
 * rendering, field, parameter, label and context helpers with newly created analytics, rules,
 * index-configuration, index-fetcher and field-handler objects.
 */
using System;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Renderings;
using Aldevel.UI.Helpers;
using Aldevel.UI.Mvc.Models;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;

namespace Aldevel.UI
{
  /// <summary>
  /// Summary description for AldevelSort.
  /// </summary>
  [Obsolete( "This class will be removed in version 5 of Aldevel for Sitecore." )]
  public class AldevelSort : AldevelComponent<ISortModel>
  {
    protected override void OnLoad( EventArgs p_Args )
    {
      base.OnLoad( p_Args );

      // A new model is built on every load. The arguments are positional, so their order must
      // match the BaseModelConfiguration constructor.
      Model = new SortModel( new BaseModelConfiguration(
        Rendering,
        FieldHelper,
        ParametersHelper,
        Labels,
        LicenseManagerSingleton.LicenseManager,
        new AnalyticsModel(),
        SitecoreContext,
        new RulesHelper(),
        new AldevelIndexConfigurationFactory( new SitecoreFactoryWrapper() ),
        new AldevelIndexFetcher(),
        new FieldsHandlerUtilityFactory() ) );
    }
  }
}
