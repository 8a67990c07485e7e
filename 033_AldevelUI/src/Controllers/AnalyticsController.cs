using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Aldevel.Analytics;
using Aldevel.Analytics.Events;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.UI.Helpers;
using Aldevel.SearchProvider.Pipelines;

namespace Aldevel.UI.Controllers
{
    /// <summary>
    /// Controller responsible to gather information related to the analytics of what the clients does on the search interface.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AnalyticsController : Controller
    {
        #region Fields

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IEventTracker m_EventTracker;
        private readonly IPipelineRunnerHandler m_Pipeline;
        private readonly IFieldNameTranslator m_FieldNameTranslator;

        #endregion

        #region Properties

        private static IFieldNameTranslator FieldNameTranslator
        {
            get
            {
                // Resolved once per controller construction; when no search index is found this
                // yields null and the constructor's precondition rejects it.
                var searchIndex = new SitecoreHelper().GetSearchIndex();
                return searchIndex != null ? searchIndex.FieldNameTranslator as IFieldNameTranslator : null;
            }
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsController"/> class.
        /// </summary>
        public AnalyticsController()
            : this(
                new SqlEventTracker(TrackerProvider.GetTracker()),
                new PipelineRunnerHandler(new PipelineRunner()),
                FieldNameTranslator
            )
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsController"/> class.
        /// </summary>
        /// <param name="p_EventTracker">The event tracker.</param>
        /// <param name="p_Pipeline">The pipeline</param>
        /// <param name="p_FieldNameTranslator">The field name translator.</param>
        public AnalyticsController(IEventTracker p_EventTracker, IPipelineRunnerHandler p_Pipeline, IFieldNameTranslator p_FieldNameTranslator)
        {
            Precondition.NotNull(p_EventTracker, () => p_EventTracker);
            Precondition.NotNull(p_Pipeline, () => p_Pipeline);
            Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);

            m_EventTracker = p_EventTracker;
            m_Pipeline = p_Pipeline;
            m_FieldNameTranslator = p_FieldNameTranslator;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gathers the information contained in the Searches analytics event.
        /// </summary>
        /// <param name="p_ApiVersion">The API version.</param>
        /// <param name="p_SearchEvents">A JSON string containing the data about the searches made on the search interface.</param>
        public ActionResult Searches([Bind(Prefix = "apiVersion")] string p_ApiVersion, [Bind(Prefix = "searchEvents")] string p_SearchEvents)
        {

            s_Logger.TraceEntering("Searches");

            // The API version is required to be non-empty but is not otherwise used; the route
            // constraint has already limited its form.
            Precondition.NotEmpty(p_ApiVersion, () => p_ApiVersion);
            Precondition.NotEmpty(p_SearchEvents, () => p_SearchEvents);

            ProcessEvents<SearchEvent>(p_SearchEvents);

            s_Logger.TraceExiting("Searches");

            // An empty JSON object is returned on success; GET is allowed, so events can also be
            // sent as query-string parameters.
            return Json(new { }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Gathers the information contained in the Document Views analytics event.
        /// </summary>
        /// <param name="p_ApiVersion">The API version.</param>
        /// <param name="p_DocumentViewEvents">A JSON string containing the data about the documents viewed.</param>
        public ActionResult DocumentViews([Bind(Prefix = "apiVersion")] string p_ApiVersion, [Bind(Prefix = "documentViewEvents")] string p_DocumentViewEvents)
        {
            s_Logger.TraceEntering("DocumentViews");

            Precondition.NotEmpty(p_ApiVersion, () => p_ApiVersion);
            Precondition.NotEmpty(p_DocumentViewEvents, () => p_DocumentViewEvents);

            ProcessEvents<DocumentViewEvent>(p_DocumentViewEvents);

            s_Logger.TraceExiting("DocumentViews");

            return Json(new { }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Gathers the information contained in a custom analytics event.
        /// </summary>
        /// <param name="p_ApiVersion">The API version.</param>
        /// <param name="p_CustomEvents">A JSON string containing one or multiple <see cref="CustomEvent"/>.</param>
        public ActionResult Custom([Bind(Prefix = "apiVersion")] string p_ApiVersion, [Bind(Prefix = "customEvents")] string p_CustomEvents)
        {
            s_Logger.TraceEntering("Custom");

            Precondition.NotEmpty(p_ApiVersion, () => p_ApiVersion);
            Precondition.NotEmpty(p_CustomEvents, () => p_CustomEvents);

            ProcessEvents<CustomEvent>(p_CustomEvents);

            s_Logger.TraceExiting("Custom");

            return Json(new { }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Processes the events.
        /// </summary>
        /// <typeparam name="T">The type of the <see cref="AnalyticsEvent"/> to process.</typeparam>
        /// <param name="p_Events">The events.</param>
        protected virtual void ProcessEvents<T>(string p_Events)
            where T : AnalyticsEvent
        {
            s_Logger.TraceEntering("ProcessEvents");

            Precondition.NotEmpty(p_Events, () => p_Events);

            // A null deserialization result is treated as an empty batch, so nothing runs instead
            // of throwing. Malformed JSON still throws from the serializer.
            var events = DeserializeFromJson<IEnumerable<T>>(p_Events) ?? Enumerable.Empty<T>();

            foreach (var analyticsEvent in events)
            {
                // Each event gets its own pipeline args carrying the shared tracker and
                // translator, so one pipeline run happens per event in the order they arrived.
                var analyticsEventArgs = new AldevelAnalyticsPipelineArgs(analyticsEvent, m_EventTracker) { FieldNameTranslator = m_FieldNameTranslator };
                m_Pipeline.RunPipeline(analyticsEventArgs);
            }

            s_Logger.TraceExiting("ProcessEvents");
        }

        /// <summary>
        /// Deserializes from JSON.
        /// </summary>
        /// <typeparam name="T">The type to deserialize.</typeparam>
        /// <param name="p_Json">The json.</param>
        /// <returns>A <c>T</c> instance contaning the deserialized value.</returns>
        protected static T DeserializeFromJson<T>(string p_Json)
        {
            s_Logger.TraceEntering("DeserializeFromJson");
            
            var result = default(T);

            // Null or empty input returns default(T), which for the event collections is null.
            if (!string.IsNullOrEmpty(p_Json))
            {
                var javaScriptSerializer = new JavaScriptSerializer();
                result = javaScriptSerializer.Deserialize<T>(p_Json);
            }

            s_Logger.TraceExiting("DeserializeFromJson");
            
            return result;
        }

        #endregion
    }
}
