/*
 * Exposes internal endpoints that report recorded critical exceptions and start publishes to named
 * target databases, and all three actions are marked to be excluded from Swagger. Each action
 * hands off to one of two collaborators held in readonly fields and maps what comes back into
 * response models. The publish actions wait for the handler's call to return before replying with
 * an empty response.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Contract;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;
using Aldevel.Service.Api.IndexService.Api.v1.Models.Internal;
using Aldevel.Service.Api.IndexServiceBase.Fetchers;
using Aldevel.Service.Api.IndexServiceBase.Fetchers.Models;
using Aldevel.Service.Api.IndexServiceBase.Sitecore;

namespace Aldevel.Service.Api.IndexService.Api.v1.Controllers
{
    [AldevelRoutePrefix("internal")]
    public class InternalV1Controller : AldevelVersionedController
    {
        private readonly IPublisherHandler m_PublisherHandler;
        private readonly ICriticalExceptionsFetcher m_CriticalExceptionsFetcher;

        /// <summary>
        /// Chains to the internal constructor with default concrete implementations, so the
        /// framework can build the controller without arguments while internal callers can pass
        /// other implementations.
        /// </summary>
        public InternalV1Controller() : this(new PublisherHandler(), new CriticalExceptionsFetcher())
        {
        }

        internal InternalV1Controller(IPublisherHandler p_PublisherHandler, ICriticalExceptionsFetcher p_CriticalExceptionsFetcher)
        {
            // Null collaborators are rejected at construction, which lets every action use the
            // fields without checking them.
            Precondition.NotNull(p_PublisherHandler, () => p_PublisherHandler);
            Precondition.NotNull(p_CriticalExceptionsFetcher, () => p_CriticalExceptionsFetcher);
      
            m_PublisherHandler = p_PublisherHandler;
            m_CriticalExceptionsFetcher = p_CriticalExceptionsFetcher; 
        }

        /// <summary>
        /// Retrieve the list of critical exceptions that occured and should be fixed.
        /// </summary>
        /// <returns>The list of critical exceptions.</returns>
        [ExcludeFromSwagger]
        [HttpGet]
        [AldevelRoute("criticalexceptions")]
        public CriticalExceptionsResponse CriticalExceptions()
        {
            // The fetched list goes straight into the conversion, which calls Select on it, so a
            // null list would throw there rather than give an empty response.
            return ConvertToCriticalExceptionsResponse(m_CriticalExceptionsFetcher.GetCriticalExceptions());
        }

        /// <summary>
        /// Perform a publish of the specified target databases.
        /// <param name="p_TargetDatabases">The list of target databases to publish to.</param>
        /// </summary>
        [ExcludeFromSwagger]
        [HttpPost]
        [AldevelRoute("republish")]
        public RepublishResponse Republish([FromUri(Name = "TargetDatabases")] IEnumerable<string> p_TargetDatabases)
        {
            // Only null is rejected; an empty sequence is passed to the handler as it is.
            ApiPrecondition.NotNull(p_TargetDatabases, "TargetDatabases must be set.");

            // The response object is built only after RepublishAndWait returns, so an exception
            // from the handler reaches the caller instead of a success response.
            m_PublisherHandler.RepublishAndWait(p_TargetDatabases);
            return new RepublishResponse();
        }

        /// <summary>
        /// Perform a smart publish of the specified target databases.
        /// <param name="p_TargetDatabases">The list of target databases to publish to.</param>
        /// </summary>
        [ExcludeFromSwagger]
        [HttpPost]
        [AldevelRoute("smartpublish")]
        public SmartPublishResponse SmartPublish([FromUri(Name = "TargetDatabases")] IEnumerable<string> p_TargetDatabases)
        {
            ApiPrecondition.NotNull(p_TargetDatabases, "TargetDatabases must be set.");

            // Same ordering as Republish: the response is built only after the smart publish has
            // finished.
            m_PublisherHandler.SmartPublishAndWait(p_TargetDatabases);
            return new SmartPublishResponse();
        }

        private CriticalExceptionsResponse ConvertToCriticalExceptionsResponse(IList<CriticalExceptionBaseModel> p_CriticalExceptions)
        {
            // ToList materializes the converted items, so the response holds a list and not a
            // deferred query over the fetched data.
            return new CriticalExceptionsResponse
            {
                CriticalExceptions = p_CriticalExceptions.Select(ConvertToCriticalExceptionModel).ToList()
            };
        }

        private CriticalExceptionModel ConvertToCriticalExceptionModel(CriticalExceptionBaseModel p_CriticalExceptionBaseModel)
        {
            // Copies the three fields one to one, with no change to their values.
            return new CriticalExceptionModel
            {
                ErrorCode = p_CriticalExceptionBaseModel.ErrorCode,
                FriendlyErrorMessage = p_CriticalExceptionBaseModel.FriendlyErrorMessage,
                LastOccurrence = p_CriticalExceptionBaseModel.LastOccurrence
            };
        }
    }
}
