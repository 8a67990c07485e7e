/*
 * Obsolete root model for components. It combines the rendering, component validation, analytics
 * search and field translation contracts, and adds the bound rendering, labels, license manager,
 * parameters, index configuration, ID and analytics model. It also adds flags for anonymous users
 * and page editor mode.
 */
using Aldevel.Framework.Databases;
using Aldevel.Framework.Renderings;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Helpers;
using Aldevel.UI.Parameters;
using Sitecore.Mvc.Presentation;
using System;
using Aldevel.Framework.Configuration;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IBaseModel : IRenderingModel, IComponentModel, IAnalyticsSearchModel, IAldevelFieldTranslator
  {
    IAnalyticsModel AnalyticsModel { get; }
    IRendering BoundRendering { get; }
    ILocalizedStringFetcher Labels { get; }
    ILicenseManager LicenseManager { get; }
    IRenderingParameters Parameters { get; }
    AldevelIndexConfiguration Configuration { get; }
    string Id { get; }
    bool IsUserAnonymous { get; }
    bool IsInPageEditor { get; }
  }
}
