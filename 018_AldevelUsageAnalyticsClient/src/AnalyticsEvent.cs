using Aldevel.Framework.Serialization;
using System.Collections.Generic;

namespace Aldevel.UsageAnalyticsClient
{
    /// <summary>
    /// Represents an event that occurs in the Aldevel system.
    /// </summary>
    public class AnalyticsEvent : AbstractCloudObject
    {
        /// <summary>
        /// These strings are the keys passed to GetProperty and SetProperty; each getter and setter
        /// pair must use the same one, and changing a string changes the key the value is stored
        /// under.
        /// </summary>
        private const string LANGUAGE_PARAMETER_NAME = "language";
        private const string CUSTOM_DATA_PARAMETER_NAME = "customData";
        private const string ORIGIN_LEVEL_1_PARAMETER_NAME = "originLevel1";
        private const string ORIGIN_LEVEL_2_PARAMETER_NAME = "originLevel2";
        private const string ORIGIN_LEVEL_3_PARAMETER_NAME = "originLevel3";
        private const string EVENT_TYPE_PARAMETER_NAME = "eventType";
        private const string EVENT_VALUE_PARAMETER_NAME = "eventValue";

        /// <summary>
        /// Gets or sets the language of the event.
        /// </summary>
        public string Language
        {
            // The empty string is passed as the fallback value here and in the other string
            // properties.
            get { return GetProperty(LANGUAGE_PARAMETER_NAME, ""); }
            set { SetProperty(LANGUAGE_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the optional contextual data represented by the event.
        /// </summary>
        public IDictionary<string, object> CustomData
        {
            // The fallback dictionary is allocated on every read, even when the property already
            // holds a value.
            get { return GetProperty(CUSTOM_DATA_PARAMETER_NAME, new Dictionary<string, object>()); }
            set { SetProperty(CUSTOM_DATA_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the optional origin 1 that represents the origin of the event (for example a search interface identifier or a user name).
        /// </summary>
        public string OriginLevel1
        {
            get { return GetProperty(ORIGIN_LEVEL_1_PARAMETER_NAME, ""); }
            set { SetProperty(ORIGIN_LEVEL_1_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the optional origin 2 that represents the origin of the event (for example a tab identifier).
        /// </summary>
        public string OriginLevel2
        {
            get { return GetProperty(ORIGIN_LEVEL_2_PARAMETER_NAME, ""); }
            set { SetProperty(ORIGIN_LEVEL_2_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the optional origin 3 that represents the origin of the event (for example a search box identifier).
        /// </summary>
        public string OriginLevel3
        {
            get { return GetProperty(ORIGIN_LEVEL_3_PARAMETER_NAME, ""); }
            set { SetProperty(ORIGIN_LEVEL_3_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the optional event type that represents the type of this event (for example “Search.IndexScore” or “EventPost.Create”).
        /// </summary>
        public string EventType
        {
            // ProductMetricsLogger fills this from the metadata class's EVENT_TYPE_KEY, for
            // example "Installation".
            get { return GetProperty(EVENT_TYPE_PARAMETER_NAME, ""); }
            set { SetProperty(EVENT_TYPE_PARAMETER_NAME, value); }
        }

        /// <summary>
        /// Gets or sets the optional event value that represents the user action in this event (for example "search from interface" or "click on result").
        /// </summary>
        public string EventValue
        {
            get { return GetProperty(EVENT_VALUE_PARAMETER_NAME, ""); }
            set { SetProperty(EVENT_VALUE_PARAMETER_NAME, value); }
        }

    }
}
