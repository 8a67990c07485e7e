using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.UI.Extensions;
using Aldevel.UI.Helpers;
using Aldevel.UI.Parameters;
using Sitecore.StringExtensions;

namespace Aldevel.UI.Mvc.Models
{

    /// <summary>
    /// Resource model for distance facets. It supplies the visitor position, the distance units,
    /// the geolocation providers and the names of the index fields. Position and units are computed
    /// lazily, once per instance.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DistanceResourcesModel: BaseModel, IDistanceResourcesModel
    {
        #region Constants
        // Item IDs
        private const String SITECORE_GEOLOCATION_PROVIDER_CHOICE       = "sitecoreGeolocation";
        private const String UNITS_ITEM_DOES_NOT_EXIST_ERROR_MESSAGE    = "The item ID {0} doesn't exist.";
        private const String UNITS_ITEM_IS_NOT_DISTANCE_ITEM_ERROR_MESSAGE    = "The item ID {0} doesn't match an existing distance unit item.";
        #endregion

        #region Data
        /// <summary>
        /// These are created in the configuration constructor or in InitializeHelpers. The
        /// parameterless constructor leaves them null until InitializeHelpers runs.
        /// </summary>
        private Lazy<IUserPosition> m_UserPosition;
        private Lazy<IUnitsProperties> m_Units;
        private ITracker m_Tracker;
        #endregion

        #region Logger
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Helpers

        /// <summary>
        /// The name of the Aldevel field used to save the item distance value.
        ///  This is an advanced setting.
        /// </summary>
        /// <value>the name of the Aldevel field used to save the item distance value</value>
        public string DistanceFieldName
        {
            get { return TranslateAldevelFieldNameOrEmpty(ParametersHelper.GetListValueParam("DistanceFieldName")); }
        }

        /// <summary>
        /// The name of the Aldevel field containing the item latitude.
        /// </summary>
        /// <value>the name of the Aldevel field containing the item latitude</value>
        public string LatitudeField
        {
            get { return TranslateAldevelFieldNameOrEmpty(ParametersHelper.GetStringParam("LatitudeField")); }
        }

        /// <summary>
        /// The name of the Aldevel field containing the item longitude.
        /// </summary>
        /// <value>the name of the Aldevel field containing the item longitude</value>
        public string LongitudeField
        {
            get { return TranslateAldevelFieldNameOrEmpty(ParametersHelper.GetStringParam("LongitudeField")); }
        }



        /// <summary>
        /// The user latitude.
        /// </summary>
        /// <value>The user latitude, empty string if is not set</value>
        public String UserLatitude
        { 
            get
            {
                String userLatitude = "";
                if (m_UserPosition.Value.Latitude != null)
                {
                    // The invariant culture keeps a dot as the decimal separator regardless of the
                    // site culture, for example 45.5 rather than 45,5.
                    userLatitude = m_UserPosition.Value.Latitude.Value.ToString(CultureInfo.InvariantCulture);
                }

                return userLatitude;
            }
        }

        /// <summary>
        /// The user longitude.
        /// </summary>
        /// <value>The user longitude, empty string if is not set</value>
        public String UserLongitude
        {
            get
            {
                String userLongitude = "";
                if (m_UserPosition.Value.Longitude != null)
                {
                    userLongitude = m_UserPosition.Value.Longitude.Value.ToString(CultureInfo.InvariantCulture);
                }
                return userLongitude;
            }
        }

        /// <summary>
        /// The geolocation providers use by the geolocation frontend. This is an advanced setting.
        /// </summary>
        /// <value>The geolocation providers use by the geolocation frontend</value>
        public String GeolocationProviders
        {
            get
            {
                IEnumerable<String> geolocationProvider = GetProvidersList();

                // The provider values are joined with commas, for example "a,b". An empty provider
                // list gives an empty string.
                return String.Join(",", geolocationProvider);
            }
        }           

        /// <summary>
        /// The Google Maps API key used ot get geolocalisation. This is an advanced setting.
        /// </summary>
        /// <value>The Google Maps API key used ot get geolocalisation</value>
        public String GoogleAPIKey
        {
            get { return ParametersHelper.GetStringParam("GoogleAPIKey"); }           
        }

        /// <summary>
        /// The units and units conversion factor used to compute distance.
        /// The current user is not set, the value is newUnitsProperties().
        /// Otherwise, units is the unit name and conversionFactor is the factor to use to convert distance from meter to the selected unit,
        /// </summary>
        public IUnitsProperties Units
        {
            get { return m_Units.Value; }
        }

        #endregion

        #region Constructors
        public DistanceResourcesModel()
        {
        }

        public DistanceResourcesModel(DistanceRessourceModelConfiguration p_ModelConfiguration) : base(p_ModelConfiguration)
        {
            m_Tracker = p_ModelConfiguration.Tracker.GetTracker();
            // Deferred so that the tracker and the provider list are only read when the position
            // is first requested.
            m_UserPosition = new Lazy<IUserPosition>(() => GetUserPosition(m_Tracker));
            m_Units = new Lazy<IUnitsProperties>(GetUnitsProperty);
        }

        protected override void InitializeHelpers(IRendering p_Rendering)
        {
            base.InitializeHelpers(p_Rendering);

            // This path builds its own tracker wrapper instead of using the injected
            // configuration.
            m_Tracker = new TrackerProviderWrapper().GetTracker();
            m_UserPosition = new Lazy<IUserPosition>(() => GetUserPosition(m_Tracker));
            m_Units = new Lazy<IUnitsProperties>(GetUnitsProperty);
        }

        #endregion

        #region Validate callback
        protected override void OnValidateModel(ErrorReport p_ErrorReport)
        {
            base.OnValidateModel(p_ErrorReport);

            ValidateCompulsoryProperties(p_ErrorReport);

            // Runs after the compulsory-field checks, so all errors are collected in the same
            // report.
            ValidateSitecorePovider(p_ErrorReport);
        }

        private void ValidateCompulsoryProperties(ErrorReport p_ErrorReport)
        {
            if (string.IsNullOrEmpty(DistanceFieldName))
            {
                p_ErrorReport.AddError("The distance field name needs to be set.");
            }

            if (string.IsNullOrEmpty(LatitudeField))
            {
                p_ErrorReport.AddError("The latitude field needs to be set.");
            }

            if (string.IsNullOrEmpty(LongitudeField))
            {
                p_ErrorReport.AddError("The longitude field needs to be set.");
            }     
        }
        #endregion

        #region Private methods

        private IUserPosition GetUserPosition(ITracker p_Tracker)
        {
            IUserPosition userPosition;

            // The tracker is only consulted when the Sitecore provider is selected. Every other
            // case yields an empty position.
            if( IsSitecoreProviderUsed() )
            {
                try
                {
                    // Reading the current visit throws InvalidOperationException when tracking is
                    // off. In that case an empty position is used and a warning is logged, rather
                    // than failing the page.
                    userPosition = p_Tracker.CurrentVisit != null ? p_Tracker.CurrentVisit.UserPosition : new UserPosition(null, null);
                }
                catch (InvalidOperationException)
                {
                    userPosition = new UserPosition(null, null);
                    s_Logger.Warn("Sitecore DMS tracking is not enabled.");
                }
            }
            else
            {
                userPosition = new UserPosition(null, null);
            }
            
            return userPosition;
        }

        private IUnitsProperties GetUnitsProperty()
        {
            // This empty unit is returned when no Units parameter is set or when the item is
            // missing or invalid.
            IUnitsProperties units = new UnitsProperties("", "");

            string unitsId = ParametersHelper.GetStringParam("Units");
            if (!unitsId.IsNullOrEmpty())
            {
                var itemUnits = SitecoreContext.GetCurrentDatabase().GetItem(unitsId);
                // Both the item and a Conversion Factor field value are required. Otherwise one of
                // two errors is logged, depending on whether the item was found.
                if( itemUnits != null && itemUnits.GetField("Conversion Factor").Value != null ) 
                {
                    var unitName = itemUnits.GetField("Value").Value.ToString();
                    var unitConversionFactor = itemUnits.GetField("Conversion Factor").Value.ToString();
                    units = new UnitsProperties(unitName, unitConversionFactor);
                }
                else
                {
                    String errorLogMessage = (itemUnits == null) ? UNITS_ITEM_DOES_NOT_EXIST_ERROR_MESSAGE : UNITS_ITEM_IS_NOT_DISTANCE_ITEM_ERROR_MESSAGE;
                    s_Logger.Error(String.Format(errorLogMessage, ParametersHelper.GetStringParam("Units")));                        
                }
            }
            return units;
        }

        private string TranslateAldevelFieldNameOrEmpty(string p_FieldName)
        {
            if (!string.IsNullOrEmpty(p_FieldName))
            {
                // Every field this model translates is asked for in its raw form, without the query prefix. Empty names stay
                // empty, so validation can detect them.
                return ToAldevelFieldName(p_FieldName, false);
            }
            return "";
        }

        private IEnumerable<string> GetProvidersList()
        {
            return ParametersHelper.GetListItemsParam("GeolocationProvider").Select(provider => provider.GetFieldValue("value"));
        }

        private bool IsSitecoreProviderUsed()
        { 
           // The match is exact and case-sensitive against the provider value field.
           return GetProvidersList().Any(provider => provider == SITECORE_GEOLOCATION_PROVIDER_CHOICE);
        }

        private void ValidateSitecorePovider(ErrorReport p_ErrorReport)
        {
            // Only reports an error when the Sitecore provider is chosen but tracking is inactive.
            // The same condition at runtime falls back to an empty position.
            if (IsSitecoreProviderUsed() && !m_Tracker.IsActive )
            {
                p_ErrorReport.AddError("Sitecore DMS tracking is not enabled. The Sitecore geolocation provider option should not be selected if Sitecore DMS tracking is not enabled.");
            }
        }

        #endregion

    }
}
