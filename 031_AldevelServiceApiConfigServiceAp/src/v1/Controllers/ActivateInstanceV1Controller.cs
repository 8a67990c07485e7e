/*
 * Serves the "activate" route: GET reports whether the instance is already activated, and two POST
 * actions activate it. One POST runs the validator first, and the "force" POST skips it. Both
 * activation actions apply default configuration values first, then activate through the instance
 * activator. After that they log a product-configured metrics event that records whether the
 * request carries the command-center origin header. The parameterless constructor builds the
 * concrete dependencies itself, and the internal constructor takes them from the caller.
 */
#region Using Directives

using System.Web.Http;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Http;
using Aldevel.SearchProvider.Applications.Metrics;
using Aldevel.Service.Api.ConfigService.Api.v1.Models;
using Aldevel.Service.Api.ConfigServiceBase.Activators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Headers;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.UsageAnalyticsClient.ProductMetrics;

#endregion

namespace Aldevel.Service.Api.ConfigService.Api.v1.Controllers
{
    [AldevelRoutePrefix("activate")]
    public class ActivateInstanceV1Controller : AldevelVersionedController
    {
        /// <summary>
        /// Dependencies are set once in the constructor and shared by every request this controller
        /// instance handles.
        /// </summary>
        private readonly IActivateInstanceValidator m_ActivateInstanceValidator;
        private readonly IConfiguratorFactory m_ConfiguratorFactory;
        private readonly IInstanceActivator m_InstanceActivator;
        private readonly IProductMetricsLogger m_ProductMetricsLogger;
        private readonly IPackageEventMetadataFactory m_PackageEventMetadataFactory;
        private readonly IHttpHeadersHelper m_HttpHeadersHelper;
        private readonly IHttpContextProvider m_HttpContextProvider;

        /// <summary>
        /// Builds the concrete implementations in place; the validator comes from its own factory's
        /// Create call rather than a direct constructor.
        /// </summary>
        public ActivateInstanceV1Controller() : this(new ActivateInstanceValidatorFactory().Create(),
                                                      new ConfiguratorFactory(),
                                                      new InstanceActivator(),
                                                      new ProductMetricsLoggerFactory(),
                                                      new PackageEventMetadataFactory(),
                                                      new HttpHeadersHelper(),
                                                      new HttpContextProvider())
        {
        }

        /// <summary>
        /// Takes every collaborator from the caller. The metrics logger factory is used once here
        /// and not kept; only the logger it produces is stored.
        /// </summary>
        internal ActivateInstanceV1Controller(IActivateInstanceValidator p_ActivateInstanceValidator,
                                              IConfiguratorFactory p_ConfiguratorFactory,
                                              IInstanceActivator p_InstanceActivator,
                                              IProductMetricsLoggerFactory p_ProductMetricsLoggerFactory,
                                              IPackageEventMetadataFactory p_PackageEventMetadataFactory,
                                              IHttpHeadersHelper p_HttpHeadersHelper,
                                              IHttpContextProvider p_HttpContextProvider)
        {
            // Each dependency is checked before any field is assigned, so a null argument stops
            // construction before the controller is partly set up.
            Precondition.NotNull(p_ActivateInstanceValidator, () => () => p_ActivateInstanceValidator);
            Precondition.NotNull(p_ConfiguratorFactory, () => () => p_ConfiguratorFactory);
            Precondition.NotNull(p_InstanceActivator, () => () => p_InstanceActivator);
            Precondition.NotNull(p_ProductMetricsLoggerFactory, () => () => p_ProductMetricsLoggerFactory);
            Precondition.NotNull(p_PackageEventMetadataFactory, () => () => p_PackageEventMetadataFactory);
            Precondition.NotNull(p_HttpHeadersHelper, () => () => p_HttpHeadersHelper);
            Precondition.NotNull(p_HttpContextProvider, () => () => p_HttpContextProvider);

            m_ActivateInstanceValidator = p_ActivateInstanceValidator;
            m_ConfiguratorFactory = p_ConfiguratorFactory;
            m_InstanceActivator = p_InstanceActivator;
            // The logger is created once per controller instance, not once per request.
            m_ProductMetricsLogger = p_ProductMetricsLoggerFactory.CreateProductMetricsLogger();
            m_PackageEventMetadataFactory = p_PackageEventMetadataFactory;
            m_HttpHeadersHelper = p_HttpHeadersHelper;
            m_HttpContextProvider = p_HttpContextProvider;
        }

        [HttpGet]
        [AldevelRoute("")]
        public GetActivateResponse Get()
        {
            // Only reads the activation state; it configures nothing and logs no metrics.
            return new GetActivateResponse
            {
                IsActivated = m_InstanceActivator.IsActivated()
            };
        }

        [HttpPost]
        [AldevelRoute("")]
        public ActivatedInstanceState Post()
        {
            // Validation comes before any change to state. If Validate throws, defaults are not
            // written and activation does not happen.
            m_ActivateInstanceValidator.Validate();
            // A fresh defaults configurator is created on each call, and its values are applied
            // before activation.
            m_ConfiguratorFactory.CreateDefaultValues().ConfigureDefaultValues();
            ActivatedInstanceState activatedInstanceState = m_InstanceActivator.Activate();

            // Metrics are logged only after Activate returns, so a failed activation logs no
            // configured event. The first metadata argument is always true.
            bool isFromCommandCenter = IsFromCommandCenter();
            m_ProductMetricsLogger.LogProductConfiguredEvent(m_PackageEventMetadataFactory.CreatePackageConfiguredEventMetadata(true, isFromCommandCenter));

            return activatedInstanceState;
        }

        [HttpPost]
        [AldevelRoute("force")]
        public ActivatedInstanceState PostForce()
        {
            // Follows the same steps as Post but never calls the validator.
            m_ConfiguratorFactory.CreateDefaultValues().ConfigureDefaultValues();

            ActivatedInstanceState activatedInstanceState = m_InstanceActivator.ForceActivate();

            bool isFromCommandCenter = IsFromCommandCenter();
            m_ProductMetricsLogger.LogProductConfiguredEvent(m_PackageEventMetadataFactory.CreatePackageConfiguredEventMetadata(true, isFromCommandCenter));

            return activatedInstanceState;
        }

        /// <summary>
        /// Returns false when there is no current HTTP context or it has no request, because the
        /// null-conditional makes the request null in both cases. Otherwise the header helper
        /// decides from the request headers.
        /// </summary>
        private bool IsFromCommandCenter()
        {
            bool isFromCommandCenter = false;
            IHttpRequest request = m_HttpContextProvider.GetCurrent()?.Request;
            if (request != null)
            {
                isFromCommandCenter = m_HttpHeadersHelper.IsAldevelOriginCommandCenter(request.Headers);
            }

            return isFromCommandCenter;
        }
    }
}
