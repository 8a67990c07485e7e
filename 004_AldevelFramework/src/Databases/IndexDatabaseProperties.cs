using System;
using System.Globalization;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch.Maintenance;

namespace Aldevel.Framework.Databases
{
    /// <summary>
    /// Keeps per-index state in the shared database properties under names prefixed with the
    /// index's store key. Reads fall back to the index property store, and a value found there is
    /// copied back into the database properties.
    /// </summary>
    public class IndexDatabaseProperties : IIndexDatabaseProperties
    {
        private const string TRUNCATED_SITECORE_DATE_FORMAT = "yyyyMMddTHHmmss";

        private static readonly string[] s_DateFormats = new string[]
                                                               {
                                                                   TRUNCATED_SITECORE_DATE_FORMAT,
                                                                   "MM/dd/yyyy HH:mm:ss",
                                                                   "yyyy/MM/dd@HH:mm:ssZ",
                                                                   "yyyy-MM-dd@HH:mm:ssZ",
                                                                   "yyyy-MM-dd",
                                                                   "yyyy-MM-dd HH:mm:ss",
                                                                   "dddd, MMMM d, yyyy",
                                                                   "HH:mm:ss",
                                                                   "yyyy/MM/dd"
                                                               };

        private readonly IDatabaseProperties m_DatabaseProperties;
        private readonly IIndexPropertyStore m_PropertyStore;


        /// <summary>
        /// Uses the common database properties from a new DatabasePropertiesFactory, so every index
        /// shares one property table and only the key prefix separates them.
        /// </summary>
        public IndexDatabaseProperties(IIndexPropertyStore p_PropertyStore) : this(p_PropertyStore, new DatabasePropertiesFactory().GetCommonDatabaseProperties())
        {
        }

        internal IndexDatabaseProperties(IIndexPropertyStore p_PropertyStore, IDatabaseProperties p_DatabaseProperties)
        {
            Precondition.NotNull(p_PropertyStore, () => p_PropertyStore);
            Precondition.NotNull(p_DatabaseProperties, () => p_DatabaseProperties);

            m_PropertyStore = p_PropertyStore;
            m_DatabaseProperties = p_DatabaseProperties;
        }

        #region IIndexDatabaseProperties Members

        public string IndexName
        {
            get { return m_PropertyStore.Key; }
        }

        public IIndexPropertyStore PropertyStore
        {
            get { return m_PropertyStore; }
        }

        /// <summary>
        /// Return the date value of the specified property.
        /// </summary>
        /// <param name="p_PropertyName"></param>
        /// <returns></returns>
        public DateTime GetDateValue(string p_PropertyName)
        {
            Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

            string fullPropertyName = GetIndexPropertyName(p_PropertyName);
            // A null default means that both a missing property and an empty string fall through
            // to the property store.
            string propertyValue = m_DatabaseProperties.GetStringValue(fullPropertyName, null);

            if (String.IsNullOrEmpty(propertyValue))
            {
                propertyValue = GetStringValueFromPropertyStore(p_PropertyName);
            }

            if (String.IsNullOrEmpty(propertyValue))
            {
                // Missing in both places yields DateTime.MinValue rather than an exception, and
                // SetDateValue writes MinValue as an empty string, so the two stay symmetric.
                return DateTime.MinValue;
            }

            return GetFormattedDate(propertyValue);
        }

        /// <summary>
        /// Return the int value of the specified property.
        /// </summary>
        /// <param name="p_PropertyName"></param>
        /// <param name="p_DefaultValue"></param>
        /// <returns></returns>
        public int GetIntValue(string p_PropertyName, int p_DefaultValue)
        {
            Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

            string fullPropertyName = GetIndexPropertyName(p_PropertyName);
            int propertyValue = m_DatabaseProperties.GetIntValue(fullPropertyName, p_DefaultValue);

            // A database value equal to the default is indistinguishable from a missing one, so
            // the store is consulted in both cases. A stored value of 5 with a default of 5 still
            // triggers the fallback.
            if (propertyValue == p_DefaultValue)
            {
                int int32FromPropertyStore = GetIntValueFromPropertyStore(p_PropertyName, p_DefaultValue);

                // Keeps the database result unless the store holds a different parsable number.
                if (int32FromPropertyStore != p_DefaultValue)
                {
                    propertyValue = int32FromPropertyStore;
                }
            }

            return propertyValue;
        }

        /// <summary>
        /// Get the value of the specified property as a string
        /// </summary>
        public string GetStringValue(string p_PropertyName)
        {
            Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

            string fullPropertyName = GetIndexPropertyName(p_PropertyName);

            string propertyValue = m_DatabaseProperties.GetStringValue(fullPropertyName, null);

            if (string.IsNullOrEmpty(propertyValue))
            {
                propertyValue = GetStringValueFromPropertyStore(p_PropertyName);
            }

            return propertyValue;
        }

        /// <summary>
        /// Set the specified date property's value
        /// </summary>
        public void SetDateValue(string p_PropertyName, DateTime p_PropertyValue)
        {
            SetDateValue(p_PropertyName, p_PropertyValue, false);
        }

        /// <summary>
        /// Set the specified date property's value
        /// </summary>
        public void SetDateValue(string p_PropertyName, DateTime p_PropertyValue, bool p_DuplicateInPropertyStore)
        {
            Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

            string fullPropertyName = GetIndexPropertyName(p_PropertyName);

            // The database copy uses ToIndexFormat, while the store copy below uses ISO 8601.
            // GetFormattedDate has to accept both forms.
            string propertyValue = p_PropertyValue.ToIndexFormat();

            // MinValue is stored as an empty string so that GetDateValue reads it back as MinValue
            // instead of trying to parse it.
            if (p_PropertyValue == DateTime.MinValue)
            {
                propertyValue = String.Empty;
            }

            m_DatabaseProperties.SetStringValue(fullPropertyName, propertyValue);

            if (p_DuplicateInPropertyStore)
            {
                // ISO 8601 format keeps the timezone portion
                propertyValue = Sitecore.DateUtil.ToIsoDate(p_PropertyValue, true);

                m_PropertyStore.Set(p_PropertyName, propertyValue);
            }
        }

        /// <summary>
        /// Set the specified int property's value
        /// </summary>
        public void SetIntValue(string p_PropertyName, int p_PropertyValue)
        {
            SetIntValue(p_PropertyName, p_PropertyValue, false);
        }

        /// <summary>
        /// Set the specified int property's value
        /// </summary>
        public void SetIntValue(string p_PropertyName, int p_PropertyValue, bool p_DuplicateInPropertyStore)
        {
            Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

            string fullPropertyName = GetIndexPropertyName(p_PropertyName);

            m_DatabaseProperties.SetIntValue(fullPropertyName, p_PropertyValue);

            if (p_DuplicateInPropertyStore)
            {
                m_PropertyStore.Set(p_PropertyName, p_PropertyValue.ToString());
            }
        }

        /// <summary>
        /// Set the specified property's value
        /// </summary>
        public void SetStringValue(string p_PropertyName, string p_PropertyValue)
        {
            SetStringValue(p_PropertyName, p_PropertyValue, false);
        }

        /// <summary>
        /// Set the specified property's value
        /// </summary>
        public void SetStringValue(string p_PropertyName, string p_PropertyValue, bool p_DuplicateInPropertyStore)
        {
            Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

            string fullPropertyName = GetIndexPropertyName(p_PropertyName);

            m_DatabaseProperties.SetStringValue(fullPropertyName, p_PropertyValue);

            if (p_DuplicateInPropertyStore)
            {
                m_PropertyStore.Set(p_PropertyName, p_PropertyValue);
            }
        }

        #endregion

        #region Member functions

        /// <summary>
        /// Returns the property name with the index prefix.
        /// </summary>
        /// <param name="p_PropertyName">The raw property name</param>
        /// <returns>The property name with the index prefix</returns>
        private string GetIndexPropertyName(string p_PropertyName)
        {
            // For example, key "web_index" and name "LastRun" give "web_index_LastRun". Changing
            // this format orphans values already stored.
            return String.Format("{0}_{1}", m_PropertyStore.Key, p_PropertyName);
        }

        /// <summary>
        /// Obtain the property's value from the property store
        /// </summary>
        /// <param name="p_PropertyName">the property's name</param>
        /// <param name="p_DefaultValue">the default value when no data is founded</param>
        /// <returns>the property's value</returns>
        private int GetIntValueFromPropertyStore(string p_PropertyName, int p_DefaultValue)
        {
            string propertyValueFromPropertyStore = m_PropertyStore.Get(p_PropertyName);

            int value = p_DefaultValue;
            int intValue;

            if (!String.IsNullOrEmpty(propertyValueFromPropertyStore) && int.TryParse(propertyValueFromPropertyStore, out intValue))
            {
                value = intValue;

                // Copies the store value into the database properties, so later reads skip the
                // store. Only values that parse as int are copied.
                m_DatabaseProperties.SetIntValue(GetIndexPropertyName(p_PropertyName), value);
            }

            return value;
        }

        /// <summary>
        /// Obtain the property's value from the property store
        /// </summary>
        /// <param name="p_PropertyName">the property's name</param>
        /// <returns>the property's value</returns>
        private string GetStringValueFromPropertyStore(string p_PropertyName)
        {
            string value = m_PropertyStore.Get(p_PropertyName);

            if (!string.IsNullOrEmpty(value))
            {
                // Copies the store value into the database. A read can therefore write to the
                // database even when the caller only reads.
                m_DatabaseProperties.SetStringValue(GetIndexPropertyName(p_PropertyName), value);
            }

            return value;
        }

        /// <summary>
        /// Returns the date from the property's value with the good formats. 
        /// </summary>
        /// <param name="p_Value"></param>
        /// <returns></returns>
        private DateTime GetFormattedDate(string p_Value)
        {
            DateTime date;

            // was formatted with ToIndexFormat
            if (!TryParseFormatWithExtraInfo(p_Value, out date))
            {
                foreach (string format in s_DateFormats)
                {
                    // AssumeUniversal treats zone-less text as UTC, and the result is then
                    // converted to local time. ToUniversalTime below brings it back.
                    if (DateTime.TryParseExact(p_Value, format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out date)) break;
                }
            }

            // A failed parse leaves date as MinValue, so a stored value that really is MinValue
            // also throws here.
            if (date == DateTime.MinValue)
            {
                throw new ArgumentException("The format of the date is invalid or the property isn't a date", "p_Value");
            }

            // Both parses read zone-less text as UTC and return local time, which ToUniversalTime
            // brings back.
            return date.ToUniversalTime();
        }

        /// <summary>
        /// Parses a value in the truncated Sitecore date format followed by extra information after its last colon.
        /// </summary>
        /// <param name="p_Value"></param>
        /// <param name="p_Time"></param>
        /// <returns></returns>
        private bool TryParseFormatWithExtraInfo(string p_Value, out DateTime p_Time)
        {
            bool parsingResult = false;
            p_Time = DateTime.MinValue;

            // Only the text before the last colon is parsed, without the Z that ToIsoDate writes
            // for a UTC date. For example, "20240101T120000Z:abc" parses "20240101T120000" with
            // the truncated format, as UTC.
            if (p_Value.Contains(":"))
            {
                parsingResult = DateTime.TryParseExact(
                                    p_Value.Substring(0, p_Value.LastIndexOfIgnoreCase(":")).TrimEnd('Z'),
                                    TRUNCATED_SITECORE_DATE_FORMAT,
                                    CultureInfo.InvariantCulture,
                                    DateTimeStyles.AssumeUniversal,
                                    out p_Time);
            }

            return parsingResult;
        }

        #endregion
    }
}
