#region Imports

using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Script.Serialization;

using Aldevel.Analytics;
using Aldevel.Analytics.Events;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Fields;
using Aldevel.SearchProvider.Pipelines;
using Aldevel.UI.Core.Helpers;

using Sitecore;

#endregion

namespace Aldevel.UI.Rest.Controllers
{
    /// <summary>
    /// A controller for analytics requests.
    /// </summary>
    public class AnalyticsController : Controller
    {
		#region static fields

		private static readonly ILogger s_Logger =
			AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    	#endregion

        #region Constructor & fields

        private readonly IEventTracker m_EventTracker;
        private readonly IPipelineRunnerHandler m_Pipeline;
        private readonly IFieldNameTranslator m_FieldNameTranslator;

        private static IFieldNameTranslator FieldNameTranslator
        {
            get
            {
                // Read each time a controller is built through the parameterless constructor; with
                // no search index this yields null, and the constructor check then rejects it.
                var searchIndex = new SitecoreHelper().GetSearchIndex();
                // The "as" cast also gives null when the index translator does not implement this
                // interface, which the constructor check likewise rejects.
                return searchIndex == null ? null : searchIndex.FieldNameTranslator as IFieldNameTranslator;
            }
        }
            
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsController" /> class.
        /// </summary>
        public AnalyticsController()
            : this(new SqlEventTracker(TrackerProvider.GetTracker()), new PipelineRunnerHandler(new PipelineRunner()), FieldNameTranslator)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsController" /> class.
        /// </summary>
        /// <param name="p_EventTracker">The event tracker.</param>
        /// <param name="p_Pipeline">The Sitecore Analytics pipeline.</param>
        /// <param name="p_FieldNameTranslator">The field name translator used by a Search Provider</param>
        public AnalyticsController(IEventTracker p_EventTracker, IPipelineRunnerHandler p_Pipeline, IFieldNameTranslator p_FieldNameTranslator)
        {
			Precondition.NotNull(p_EventTracker, () => p_EventTracker);
            Precondition.NotNull(p_Pipeline, () => p_Pipeline);
            // All three dependencies are required, so an analytics request fails outright when no
            // field name translator can be found.
            Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);

            m_EventTracker = p_EventTracker;
            m_Pipeline = p_Pipeline;
        	m_FieldNameTranslator = p_FieldNameTranslator;
		}

        #endregion

        #region Actions

        /// <summary>
        /// Saves an array of SearchEvent objects to Sitecore Analytics.
        /// </summary>
        /// <param name="p_ApiVersion">The API version.</param>
        /// <param name="p_SearchEvents">A list of search events to process.</param>
        /// <returns>
        /// An empty Json object.
        /// </returns>
        public ActionResult Searches([Bind(Prefix = "apiVersion")] string p_ApiVersion,
            [Bind(Prefix = "searchEvents")] string p_SearchEvents)
        {
        	s_Logger.TraceEntering("Searches");

			// An empty version or payload fails here before any event is deserialized.
			Precondition.NotEmpty(p_ApiVersion, () => p_ApiVersion);
        	Precondition.NotEmpty(p_SearchEvents, () => p_SearchEvents);

            ProcessEvents<SearchEvent>(p_SearchEvents);

			s_Logger.TraceExiting("Searches");
            // AllowGet is needed because MVC otherwise refuses to return JSON for GET requests;
            // the body is always an empty object.
            return Json(new { }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves an array of DocumentViewEvent objects to Sitecore Analytics.
        /// </summary>
        /// <param name="p_ApiVersion">The API version.</param>
        /// <param name="p_DocumentViewEvents">A list of document view events to process.</param>
        /// <returns>
        /// An empty Json object.
        /// </returns>
        public ActionResult DocumentViews([Bind(Prefix = "apiVersion")] string p_ApiVersion,
            [Bind(Prefix = "documentViewEvents")] string p_DocumentViewEvents)
        {
        	s_Logger.TraceEntering("DocumentViews");

			Precondition.NotEmpty(p_ApiVersion, () => p_ApiVersion);
        	Precondition.NotEmpty(p_DocumentViewEvents, () => p_DocumentViewEvents);

			ProcessEvents<DocumentViewEvent>(p_DocumentViewEvents);

			s_Logger.TraceExiting("DocumentViews");
            return Json(new { }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves an array of CustomEvent objects to Sitecore Analytics.
        /// </summary>
        /// <param name="p_ApiVersion">The API version.</param>
        /// <param name="p_CustomEvents">A list of custom events to process.</param>
        /// <returns>
        /// An empty Json object.
        /// </returns>
        public ActionResult Custom([Bind(Prefix = "apiVersion")] string p_ApiVersion,
            [Bind(Prefix = "customEvents")] string p_CustomEvents)
        {
        	s_Logger.TraceEntering("Custom");

			Precondition.NotEmpty(p_ApiVersion, () => p_ApiVersion);
			Precondition.NotEmpty(p_CustomEvents, () => p_CustomEvents);

            ProcessEvents<CustomEvent>(p_CustomEvents);

			s_Logger.TraceExiting("Custom");
            return Json(new { }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Processes the events.
        /// </summary>
        /// <typeparam name="T"> The analytics event type. </typeparam>
        /// <param name="p_Events">The events.</param>
        protected virtual void ProcessEvents<T>(
			string p_Events) where T : AnalyticsEvent
        {
        	s_Logger.TraceEntering("ProcessEvents");

			Precondition.NotEmpty(p_Events, () => p_Events);

			// deserialize the search events
        	var events = DeserializeFromJson<IEnumerable<T>>(p_Events) ?? Enumerable.Empty<T>();
        	foreach (var @event in events)
        	{
        		// One argument object per event; each carries the shared tracker and translator,
        		// and the pipeline runs once per event in array order.
        		var analyticsArgs = new AldevelAnalyticsPipelineArgs(@event, m_EventTracker){FieldNameTranslator = m_FieldNameTranslator};

				// now fire the pipeline
                m_Pipeline.RunPipeline(analyticsArgs);
            }

			s_Logger.TraceExiting("ProcessEvents");
        }


        /// <summary>
        /// Deserializes from json.
        /// </summary>
        /// <typeparam name="T">The type to read.</typeparam>
        /// <param name="p_Json">The json.</param>
        /// <returns>The json object of the specified type.</returns>
        protected static T DeserializeFromJson<T>(string p_Json)
        {
			s_Logger.TraceEntering("DeserializeFromJson");

        	T result = default(T);

            // Null or empty input returns default(T) without calling the serializer; malformed
            // JSON throws from Deserialize.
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
