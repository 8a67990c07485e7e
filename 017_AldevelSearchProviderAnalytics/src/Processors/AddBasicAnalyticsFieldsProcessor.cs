/*
 * Registers the analytics fields by reflecting over analytics model types. For each type it reads
 * the public properties and keeps either all of them or only a listed subset. Each kept property
 * is appended to the pipeline args as a FieldInformation named prefix.PropertyName, together with
 * the property's type name. Process calls this once per type and prefix pair, so the order of the
 * calls sets the order of Fields.
 */
using Sitecore.Analytics.Model;
using Sitecore.Analytics.Model.Entities;
using System.Collections.Generic;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Analytics.Pipelines;
using System.Reflection;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Analytics.Processors
{
    public class AddBasicAnalyticsFieldsProcessor : IProcessor<AnalyticsFieldsPipelineArgs>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Process(AnalyticsFieldsPipelineArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            AddAnalyticsFieldsToArgs<PageData>(p_Args, "visitPage", new List<string>() { "DateTime", "Duration", "Url", "VisitPageIndex" });
            AddAnalyticsFieldsToArgs<PageEventData>(p_Args, "visitPageEvent", new List<string>() { "Name", "ItemId", "Timestamp", "DateTime", "PageEventDefinitionId" });
            AddAnalyticsFieldsToArgs<WhoIsInformation>(p_Args, "whois", new List<string>() { "AreaCode", "BusinessName", "City", "Country", "Isp", "MetroCode", "PostalCode", "Region" });
            // The Ip property of VisitData is filed under the whois prefix, giving whois.Ip
            // alongside the WhoIsInformation fields.
            AddAnalyticsFieldsToArgs<VisitData>(p_Args, "whois", new List<string>() { "Ip" });
            AddAnalyticsFieldsToArgs<BrowserData>(p_Args, "browser", new List<string>() { "BrowserMajorName", "BrowserMinorName", "BrowserVersion" });
            AddAnalyticsFieldsToArgs<OperatingSystemData>(p_Args, "os", new List<string>() { "Name", "MajorVersion", "MinorVersion" });
            AddAnalyticsFieldsToArgs<VisitData>(p_Args, "visit", new List<string>() { "StartDateTime", "EndDateTime", "TrafficType", "UserAgent", "CampaignId", "InteractionId", "SiteName", "Referrer", "ReferringSite", "Value", "VisitPageCount", "LocationId" });
            AddAnalyticsFieldsToArgs<IAddress>(p_Args, "address", new List<string>() { "Country", "StateProvince", "City", "PostalCode", "StreetLine1", "StreetLine2", "StreetLine3", "StreetLine4" });
            // No list is given, so every public property of IGeographicCoordinate is added under
            // the same address prefix as the IAddress fields.
            AddAnalyticsFieldsToArgs<IGeographicCoordinate>(p_Args, "address");
            AddAnalyticsFieldsToArgs<ITagValue>(p_Args, "contactTag", new List<string>() { "Value", "DateTime", "AcquaintanceId" });
            // The same IAddress properties as above, but under contact.PreferredAddress, giving
            // names such as contact.PreferredAddress.City.
            AddAnalyticsFieldsToArgs<IAddress>(p_Args, "contact.PreferredAddress", new List<string>() { "Country", "StateProvince", "City", "PostalCode", "StreetLine1", "StreetLine2", "StreetLine3", "StreetLine4" });
            AddAnalyticsFieldsToArgs<IGeographicCoordinate>(p_Args, "contact.PreferredAddress");
            AddAnalyticsFieldsToArgs<IContactPersonalInfo>(p_Args, "contact");

            s_Logger.TraceExiting("Process");
        }

        private void AddAnalyticsFieldsToArgs<T>(AnalyticsFieldsPipelineArgs p_Args, string p_Prefix)
        {
            p_Args.Fields.AddRange(GetFieldsFromType<T>(p_Prefix));
        }

        private void AddAnalyticsFieldsToArgs<T>(AnalyticsFieldsPipelineArgs p_Args, string p_Prefix, List<string> p_FieldNames)
        {
            p_Args.Fields.AddRange(GetFieldsFromType<T>(p_Prefix, p_FieldNames));
        }

        private IEnumerable<FieldInformation> GetFieldsFromType<T>(string p_Prefix)
        {
            return GetFieldsFromType<T>(p_Prefix, null);
        }

        /// <summary>
        /// A null p_SpecifiedProperties means all properties are taken. Names are matched
        /// case-sensitively with List.Contains. Listed names the type lacks are skipped without
        /// error, and a name repeated in the list still yields one field.
        /// </summary>
        private IEnumerable<FieldInformation> GetFieldsFromType<T>(string p_Prefix, List<string> p_SpecifiedProperties)
        {
            var fieldInformationList = new List<FieldInformation>();

            var type = typeof(T);
            // GetProperties returns public properties only; for an interface type it does not
            // include properties declared on inherited interfaces.
            var propertyInfos = type.GetProperties();

            foreach (PropertyInfo info in propertyInfos)
            {
                if (p_SpecifiedProperties == null || p_SpecifiedProperties.Contains(info.Name))
                {
                    // Example: prefix visitPage with property Url gives visitPage.Url, and the
                    // type is written as Type.ToString, such as System.String for a string
                    // property.
                    fieldInformationList.Add(new FieldInformation(p_Prefix + "." + info.Name, info.PropertyType.ToString()));
                }
            }

            return fieldInformationList;
        }
    }
}
