using System.Net;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Threads;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.UsageAnalyticsClient
{
    /// <summary>
    /// The Usage Analytics Logger class that allows client to log usage Analytics event asynchronously.
    /// </summary>
    public class UsageAnalyticsLogger : IUsageAnalyticsLogger
    {
        /// <summary>
        /// The logger instance.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The Aldevel Cloud platform configuration.
        /// </summary>
        private readonly CloudPlatformConfiguration m_CloudPlatformConfiguration;

        /// <summary>
        /// The serializer used to serialize objects.
        /// </summary>
        private readonly ISerializer m_Serializer;

        /// <summary>
        /// The http client.
        /// </summary>
        private readonly IHttpClient m_HttpClient;

        /// <summary>
        /// The factory used to create threads.
        /// </summary>
        private readonly IThreadFactory m_ThreadFactory;

        /// <summary>
        /// The analytics service URI of the REST endpoint configuration, used instead of the platform URI when given.
        /// </summary>
        private readonly string m_AnalyticsUri;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UsageAnalyticsLogger" /> class.
        /// </summary>
        /// <param name="p_CloudPlatformConfiguration">
        /// The p_CloudPlatformConfiguration reference.
        /// </param>
        /// <exception cref="System.NullReferenceException">
        /// Thrown if any of the parameters is null.
        /// </exception>
        public UsageAnalyticsLogger(CloudPlatformConfiguration p_CloudPlatformConfiguration)
            : this(p_CloudPlatformConfiguration, new JsonSerializer(), new HttpClientFactory())
        {
        }

        /// <summary>
        /// Initializes a new instance that posts to the analytics service URI of the REST endpoint configuration.
        /// </summary>
        public UsageAnalyticsLogger(CloudPlatformConfiguration p_CloudPlatformConfiguration, RestEndpointConfiguration p_RestEndpointConfiguration)
            : this(p_CloudPlatformConfiguration)
        {
            m_AnalyticsUri = p_RestEndpointConfiguration.AnalyticsUri;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UsageAnalyticsLogger" /> class.
        /// </summary>
        /// <param name="p_CloudPlatformConfiguration">
        /// The Aldevel Cloud platform configuration.
        /// </param>
        /// <param name="p_Serializer">
        /// The serializer used to serialize objects.
        /// </param>
        /// <param name="p_HttpClientFactory">
        /// The factory used to create http client instances.
        /// </param>
        /// <exception cref="System.NullReferenceException">
        /// Thrown if any of the parameters is null.
        /// </exception>
        public UsageAnalyticsLogger(CloudPlatformConfiguration p_CloudPlatformConfiguration, ISerializer p_Serializer, IHttpClientFactory p_HttpClientFactory)
            : this(p_CloudPlatformConfiguration, p_Serializer, p_HttpClientFactory, new ThreadFactory())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UsageAnalyticsLogger" /> class.
        /// </summary>
        /// <param name="p_CloudPlatformConfiguration">
        /// The Aldevel Cloud platform configuration.
        /// </param>
        /// <param name="p_Serializer">
        /// The serializer used to serialize objects.
        /// </param>
        /// <param name="p_HttpClientFactory">
        /// The factory used to create http client instances.
        /// </param>
        /// <param name="p_ThreadFactory">
        /// The factory used to create threads instances.
        /// </param>
        /// <exception cref="System.NullReferenceException">
        /// Thrown if any of the parameters is null.
        /// </exception>
        internal UsageAnalyticsLogger(CloudPlatformConfiguration p_CloudPlatformConfiguration, ISerializer p_Serializer, IHttpClientFactory p_HttpClientFactory, IThreadFactory p_ThreadFactory)
        {
            // All four checks run before any field is assigned, so a null argument leaves no
            // half-built instance.
            Precondition.NotNull(() => p_CloudPlatformConfiguration);
            Precondition.NotNull(() => p_Serializer);
            Precondition.NotNull(() => p_HttpClientFactory);
            Precondition.NotNull(() => p_ThreadFactory);

            // Must be assigned before CreateHttpClient is called below, because that method reads
            // the API key from this field.
            m_CloudPlatformConfiguration = p_CloudPlatformConfiguration;
            m_Serializer = p_Serializer;
            // One client is shared by every event this instance logs, including across the
            // background threads started by LogCustomEvent.
            m_HttpClient = CreateHttpClient(p_HttpClientFactory);
            m_ThreadFactory = p_ThreadFactory;
        }

        #endregion

        #region Constructors Helpers

        /// <summary>
        /// Instantiates and configures the http client instance to use.
        /// </summary>
        /// <param name="p_HttpClientFactory">
        /// The http client factory.
        /// </param>
        private IHttpClient CreateHttpClient(IHttpClientFactory p_HttpClientFactory)
        {
            // Every request body is sent as application/json, which matches the default
            // JsonSerializer.
            var httpClient = p_HttpClientFactory.CreateHttpClient("application/json");
            // The key is read once here, so changing ApiKey on the configuration later does not
            // update this header. With an ApiKey of abc the header value is "Bearer abc".
            httpClient.Headers[HttpRequestHeader.Authorization.ToString()] = UsageAnalyticsConstants.AUTHORIZATION_HEADER_TOKEN_TYPE /* The type of token used for authentication. */ + " " + m_CloudPlatformConfiguration.ApiKey;
            return httpClient;
        }

        #endregion

        /// <summary>
        /// Log a custom event asynchronously.
        /// </summary>
        /// <param name="p_Event">
        /// The AnalyticsEvent to track.
        /// </param>
        /// <exception cref="System.NullReferenceException">
        /// Thrown if p_Event is null.
        /// </exception>
        public void LogCustomEvent(AnalyticsEvent p_Event)
        {
            LogCustomEvent(p_Event, null);
        }

        /// <summary>
        /// Log a custom event asynchronously.
        /// </summary>
        /// <remarks>
        /// Note: the function returns immediately.
        /// </remarks>
        /// <param name="p_Event">
        /// The AnalyticsEvent to track.
        /// </param>
        /// <param name="p_RequestCallback">
        /// The callback that is called when a request has completed. Can be null.
        /// </param>
        /// <exception cref="System.NullReferenceException">
        /// Thrown if p_Event is null.
        /// </exception>
        public void LogCustomEvent(AnalyticsEvent p_Event, RequestCallbackDelegate p_RequestCallback)
        {
            // Only the thread start happens on the caller's thread; serialization and the post run
            // later, so this returns before anything is sent.
            s_Logger.TraceEntering("LogCustomEvent");
            Precondition.NotNull(() => p_Event);

            // The event reference itself is handed over, so changes made to it after this call can
            // still reach the serialized body.
            var thread = m_ThreadFactory.CreateThread(() => LogCustomEventThread(new LogCustomEventArgs(p_Event, p_RequestCallback)));
            // Background threads do not keep the process alive, so events still pending when the
            // process exits may never be sent.
            thread.IsBackground = true;
            thread.Start();

            s_Logger.TraceExiting("LogCustomEvent");
        }

        /// <summary>
        /// The method called by the logging thread.
        /// </summary>
        /// <param name="p_Arguments">
        /// The arguments for this call.
        /// </param>
        private void LogCustomEventThread(LogCustomEventArgs p_Arguments)
        {
            // Unlike the API key, the URI is rebuilt for every event, so it reflects
            // CloudPlatformUri (when no analytics URI was given) and OrganizationId as they are at send time.
            string uri = GetCustomEventUriBuilder().Uri;
            string eventToTrackSerialized = m_Serializer.SerializeToString(p_Arguments.Event);

            // A null RequestCallback is passed through unchanged; the overload without a callback
            // relies on that.
            m_HttpClient.PostAsync(uri, eventToTrackSerialized, p_Arguments.RequestCallback);
        }

        /// <summary>
        /// Creates and configures an uri builder that will build the custom event uri.
        /// </summary>
        private AldevelUriBuilder GetCustomEventUriBuilder()
        {
            // The custom action path goes after the platform URI, and the organization id goes in
            // the org query parameter.
            var customUriBuilder = new AldevelUriBuilder(m_AnalyticsUri ?? m_CloudPlatformConfiguration.CloudPlatformUri);
            customUriBuilder.AppendToPath(UsageAnalyticsConstants.CUSTOM_ACTION_PATH);
            customUriBuilder.AddQueryParameter(UsageAnalyticsConstants.ORGANIZATION_ID_QUERY_PARAMETER, m_CloudPlatformConfiguration.OrganizationId);
            return customUriBuilder;
        }

        /// <summary>
        /// Private class that contains arguments for the LogCustomEventThread method.
        /// </summary>
        private class LogCustomEventArgs
        {
            /// <summary>
            /// Gets the event.
            /// </summary>
            /// <value>
            /// The event.
            /// </value>
            public AnalyticsEvent Event { get; private set; }

            /// <summary>
            /// Gets the request callback.
            /// </summary>
            /// <value>
            /// The request callback.
            /// </value>
            public RequestCallbackDelegate RequestCallback { get; private set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="LogCustomEventArgs"/> class.
            /// </summary>
            /// <param name="p_Event">The event.</param>
            /// <param name="p_RequestCallback">The request callback.</param>
            public LogCustomEventArgs(AnalyticsEvent p_Event, RequestCallbackDelegate p_RequestCallback)
            {
                // Holds the references given to LogCustomEvent until the thread runs; there is no
                // check here because LogCustomEvent already rejected a null event.
                Event = p_Event;
                RequestCallback = p_RequestCallback;
            }
        }
    }
}
