using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields._71;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Security;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Wrapper;
using log4net;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
    [WebService(Namespace = WEB_SERVICE_NAMESPACE)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    /// <summary>
    /// Web service that allows Aldevel to index Sitecore database objects (Databases, Sites, Items, Security)
    /// </summary>    
    [ToolboxItem(false)]
    public class SitecoreWebService : WebService {
        /// <summary>
        /// This value is both the WSDL namespace and the namespace put on every SOAP fault this
        /// service raises. Changing it changes the service contract that existing clients are bound
        /// to.
        /// </summary>
        private const string WEB_SERVICE_NAMESPACE = "http://www.aldevel.example/sitecore";
        /// <summary>
        /// The logger is set once in the static constructor and shared by every request instance.
        /// </summary>
        private static readonly ILog s_Logger;

        /// <summary>
        /// ASMX fills this property from the incoming SOAP header for each method marked with
        /// SoapHeader("AuthorizationHeader"). The string in those attributes must match this
        /// property's name. It stays null when the client sends no header.
        /// </summary>
        public AuthorizationHeader AuthorizationHeader { get; set; }

        private readonly ISitecoreWrapper m_SitecoreWrapper;

        /// <summary>
        /// Static constructor
        /// </summary>
        static SitecoreWebService() {
            // The static constructor runs once per AppDomain, before the first instance is built,
            // so the "initialized" message appears once per application load and not once per
            // request.
            s_Logger = LogManager.GetLogger(typeof(SitecoreWebService));
            s_Logger.Info("log4net initialized");
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SitecoreWebService() {
            // The wrapper type is picked once per instance, and ASMX builds a new instance for
            // each request. Only Version71 gets the 7.1 wrapper. Every other value, including
            // versions newer than 7.1, falls back to the 6.0 wrapper.
            var version = SitecoreVersion.GetVersion();

            if(version == SitecoreSupportedVersion.Version71) {
                // Credentials are handed over as a delegate rather than a value. ASMX fills the
                // SOAP header property after the service instance is built, so reading it here in
                // the constructor would always give null. The wrapper calls the delegate later,
                // inside a web method, once the header is set.
                m_SitecoreWrapper = new SitecoreWrapper71(GetCredentials);
            } else {
                m_SitecoreWrapper = new SitecoreWrapper60(GetCredentials);    
            }
        }



        [WebMethod]
        public string GetVersion() {
            // This fixed string is what callers receive as the service version. It is separate
            // from the CMS version returned by GetSitecoreVersion.
            return "1106231";
        }

        /// <summary>
        /// Return the current sitecore version
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string GetSitecoreVersion() {
            return SitecoreVersion.ToVersionString();
        }

        /// <summary>
        /// Dummy function that will cause the web service to load external types in its namespace.
        /// This is necessary so that we can marshal these types properly against the Aldevel indexing service.
        /// (If the types are not loaded in the AppDomain we cannot marshal properly and will get a runtime error.)
        /// </summary>
        /// <param name="p_1"></param>
        /// <param name="p_2"></param>
        /// <param name="p_3"></param>
        /// <param name="p_4"></param>
        /// <param name="p_5"></param>
        /// <param name="p_6"></param>
        /// <param name="p_7"></param>
        /// <param name="p_8"></param>
        /// <param name="p_9"></param>
        /// <param name="p_10"></param>
        /// <param name="p_11"></param>
        /// <param name="p_12"></param>
        /// <param name="p_13"></param>
        /// <param name="p_14"></param>
        /// <param name="p_15"></param>
        /// <param name="p_16"></param>
        /// <param name="p_17"></param>
        /// <param name="p_18"></param>
        /// <param name="p_19"></param>
        /// <param name="p_20"></param>
        /// <param name="p_21"></param>
        /// <param name="p_22"></param>
        /// <param name="p_23"></param>
        /// <param name="p_24"></param>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public void DummyComponentCall(
            ContentField p_1,
            ContentSystemObjectField p_2,
            ContentCustomField p_3,
            ContentReferenceContainerField p_4,
            ContentMultilistField p_5,
            ContentDelimitedField p_6,
            ContentLookupField p_7,
            ContentMediaPathField p_8,
            ContentReferenceField p_9,
            ContentFileField p_10,
            ContentImageField p_11,
            ContentLinkField p_12,
            ContentXmlField p_13,
            ContentUnknownField p_14,
            ContentNotSupportedField p_15,
            ContentIgnoredField p_16,
            SitecoreUser p_17,
            SitecoreWebServiceItem p_18,
            SitecoreWebServiceReadAccessRule p_19,
            SitecoreWebServiceAccount p_20,
            SitecoreWebServiceBinaryData p_21,
            ErrorCodes p_22,
            ContentField.ReferenceIdentifier p_23,
            ContentImageField71 p_24) {
            //nothing to do here
        }

        /// <summary>
        /// Returns the sub-items of the provided item
        /// </summary>
        /// <param name="p_DatabaseName">The name of the database that contains the item</param>
        /// <param name="p_ItemIdentifier">The path or the ID of the item in the database</param>
        /// <returns>A list of all sub-items with their fields</returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public List<SitecoreWebServiceItem> GetSubItems(string p_DatabaseName, string p_ItemIdentifier) {
            s_Logger.Debug(string.Format("Entering GetSubItems with p_DatabaseName='{0}', p_ItemIdentifier='{1}'", p_DatabaseName, p_ItemIdentifier));
            // The wrapper's list is returned unchanged, so the order and the null/empty behaviour
            // come from the version-specific wrapper.
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetSubItems(p_DatabaseName, p_ItemIdentifier), "GetSubItems");
            // The count is logged as "null" when the wrapper returns null, so that case does not
            // throw while logging.
            s_Logger.Debug(string.Format("Executed GetSubItems, found {0} items", retVal == null ? "null" : retVal.Count.ToString()));
            return retVal;
        }

        /// <summary>
        /// Returns an item from the database
        /// </summary>
        /// <param name="p_DatabaseName">The name of the database that contains the item</param>
        /// <param name="p_ItemIdentifier">The path or the ID of the item in the database</param>
        /// <returns>The item with its fields</returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public SitecoreWebServiceItem GetItem(string p_DatabaseName, string p_ItemIdentifier) {
            s_Logger.Debug(string.Format("Entering GetItem with p_DatabaseName='{0}', p_ItemIdentifier='{1}'", p_DatabaseName, p_ItemIdentifier));
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetItem(p_DatabaseName, p_ItemIdentifier), "GetItem");
            s_Logger.Debug("Executed GetItem");
            return retVal;
        }

        /// <summary>
        /// Returns an item from the database, provided preloaded information concerning the language and the version.
        /// </summary>
        /// <param name="p_SiteName"></param>
        /// <param name="p_DatabaseName"></param>
        /// <param name="p_ItemIdentifier"></param>
        /// <param name="p_Language"></param>
        /// <param name="p_Version"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public SitecoreWebServiceItem GetItemDetails(string p_SiteName, string p_DatabaseName, string p_ItemIdentifier, string p_Language, int p_Version) {
            s_Logger.Debug(string.Format("Entering GetItemDetails with p_SiteName='{0}', p_DatabaseName='{1}', p_ItemIdentifier='{2}', p_Language='{3}', p_Version='{4}'", p_SiteName, p_DatabaseName, p_ItemIdentifier, p_Language, p_Version));
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetItemDetails(p_SiteName, p_DatabaseName, p_ItemIdentifier, p_Language, p_Version), "GetItemDetails");
            s_Logger.Debug("Executed GetItemDetails");
            return retVal;
        }


        /// <summary>
        /// Returns the security rules for an item
        /// </summary>
        /// <param name="p_DatabaseName">The name of the database that contains the item</param>
        /// <param name="p_ItemIdentifier">The path or the ID of the item in the database</param>
        /// <returns>Security rules for the item</returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public SitecoreWebServiceReadAccessRule[] GetItemSecurityDetails(string p_DatabaseName, string p_ItemIdentifier) {
            s_Logger.Debug(string.Format("Entering GetItemSecurityDetails with DatabaseName '{0}', itemIdentifier '{1}'", p_DatabaseName, p_ItemIdentifier));
            // ToArray runs inside the lambda, so errors raised while enumerating a deferred
            // sequence are still caught and converted to a SOAP fault. Moving ToArray outside the
            // wrapper would let those errors escape unconverted.
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetItemSecurityDetails(p_DatabaseName, p_ItemIdentifier).ToArray(), "GetItemSecurityDetails");
            s_Logger.Debug(string.Format("Executed GetItemSecurityDetails, found {0} rules", retVal == null ? "null" : retVal.Length.ToString()));
            return retVal;
        }

        /// <summary>
        /// Returns a list of all domains in Sitecore : List<string>
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public string[] GetDomainNames() {
            s_Logger.Debug("Entering GetDomainNames");
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetDomainNames().ToArray(), "GetDomainNames");
            s_Logger.Debug(string.Format("Executed GetDomainNames : found {0} domainNames", retVal == null ? "null" : retVal.Length.ToString()));
            return retVal;
        }

        /// <summary>
        /// Returns a list of roles which contain the anonymous role
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public SitecoreWebServiceAccount[] GetRolesContainingAnonymous(string p_ExtranetDomainName) {
            s_Logger.Debug(string.Format("Entering GetRolesContainingAnonymous with extranet domain name '{0}'", p_ExtranetDomainName));
            // The extranet domain name is passed straight to the wrapper. This method does not
            // check or default it here.
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetRolesContainingAnonymous(p_ExtranetDomainName).ToArray(), "GetRolesContainingAnonymous");
            s_Logger.Debug(string.Format("Executed GetRolesContainingAnonymous : found {0} account", retVal == null ? "null" : retVal.Length.ToString()));
            return retVal;
        }

        /// <summary>
        /// Returns a list of members of a specified role
        /// </summary>
        /// <param name="p_RoleName"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public SitecoreWebServiceAccount[] GetRoleMembers(string p_RoleName) {
            s_Logger.Debug(string.Format("Entering GetRoleMembers with roleName '{0}'", p_RoleName));
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetRoleMembers(p_RoleName).ToArray(), "GetRoleMembers");
            s_Logger.Debug(string.Format("Executed GetRoleMembers : found {0} accounts", retVal == null ? "null" : retVal.Length.ToString()));
            return retVal;
        }

        /// <summary>
        /// Returns whether the given role is the EveryoneRole
        /// </summary>
        /// <param name="p_RoleName"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public bool GetIsEveryoneRole(string p_RoleName) {
            s_Logger.Debug(string.Format("Entering GetIsEveryoneRole with roleName '{0}'", p_RoleName));
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetIsEveryoneRole(p_RoleName), "GetIsEveryoneRole");
            s_Logger.Debug(string.Format("Executed GetIsEveryoneRole: isEveryoneRole is '{0}'", retVal));
            return retVal;
        }

        /// <summary>
        /// Returns a paged list of administrators in the specified domain
        /// </summary>
        /// <param name="p_DomainName"></param>
        /// <param name="p_PageIndex"></param>
        /// <param name="p_PageSize"></param>
        /// <param name="p_Done"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        [Obsolete]
        public SitecoreWebServiceAccount[] GetAdministratorsForDomain(string p_DomainName, int p_PageIndex, int p_PageSize, out bool p_Done) {
            bool done = false;
            // An out parameter cannot be assigned inside a lambda, so the flag passes through a
            // local variable first. If the wrapper throws, p_Done is never set, because the
            // exception leaves the method before the copy.
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetAdministratorsForDomain(p_DomainName, p_PageIndex, p_PageSize, out done).ToArray(), "GetAdministratorsForDomain");
            p_Done = done;
            return retVal;
        }

        /// <summary>
        /// Returns a paged list of registered users
        /// </summary>
        /// <param name="p_DomainName"></param>
        /// <param name="p_PageIndex"></param>
        /// <param name="p_PageSize"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public SitecoreWebServiceAccount[] GetUsersForDomain(string p_DomainName, int p_PageIndex, int p_PageSize) {
            s_Logger.Debug(string.Format("Entering GetUsersForDomain with domainName '{0}', pageIndex '{1}', pageSize '{2}'", p_DomainName, p_PageIndex, p_PageSize));
            // Paging values are forwarded unchanged. Their range, base index and how an
            // out-of-range page behaves are decided by the wrapper.
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetUsersForDomain(p_DomainName, p_PageIndex, p_PageSize).ToArray(), "GetUsersForDomain");
            s_Logger.Debug(string.Format("Executed GetUsersForDomain : found {0} accounts", retVal == null ? "null" : retVal.Length.ToString()));
            return retVal;
        }

        /// <summary>
        /// Returns the membership relationships for a given user
        /// </summary>
        /// <param name="p_UserName"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public SitecoreWebServiceMember[] GetUserMembers(string p_UserName) {
            s_Logger.Debug(string.Format("Entering GetUserMembers with userName '{0}'", p_UserName));
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetUserMembers(p_UserName).ToArray(), "GetUserMembers");
            s_Logger.Debug(string.Format("Executed GetUserMembers: found {0} members.", retVal == null ? "null" : retVal.Length.ToString()));
            return retVal;
        }

        /// <summary>
        /// Returns a list of roles for each users on the specified domain
        /// </summary>
        /// <param name="p_Domain"></param>
        /// <param name="p_PageIndex"></param>
        /// <param name="p_PageSize"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public SitecoreWebServiceUserMembers[] GetUserMembersForDomain(string p_Domain, int p_PageIndex, int p_PageSize) {
            s_Logger.Debug(string.Format("Entering GetUserMembersForDomain with domain '{0}', pageIndex '{1}' and pageSize '{2}'.", p_Domain, p_PageIndex, p_PageSize));
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetUserMembersForDomain(p_Domain, p_PageIndex, p_PageSize).ToArray(), "GetUserMembersForDomain");
            // Unlike the other list methods, this log line has no null check. A null return from
            // the wrapper would fault here, outside TryCatchWrapper, and would not be turned into
            // a AldevelSoapException.
            s_Logger.Debug(string.Format("Executed GetUserMembersForDomain: found {0} users.", retVal.Length));
            return retVal;
        }

        /// <summary>
        /// Returns the raw content of an Item in the database
        /// </summary>
        /// <param name="p_SiteName">Name of the site where the file can be viewed</param>
        /// <param name="p_DatabaseName">The name of the database that contains the item</param>
        /// <param name="p_ItemIdentifier">The path or the ID of the item in the database</param>
        /// <param name="p_Language">The language version of the item, if needed</param>
        /// <param name="p_Version">The version of the item, if needed</param>
        /// <returns>Byte array of file contents and the HTTP request/response used to retrieve the content</returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public SitecoreWebServiceBinaryData GetItemBinaryData(string p_SiteName, string p_DatabaseName, string p_ItemIdentifier, string p_Language, int p_Version) {
            s_Logger.Debug(string.Format("Entering GetItemBinaryData with p_SiteName='{0}', p_DatabaseName='{1}', p_ItemIdentifier='{2}', p_Language='{3}', p_Version='{4}'", p_SiteName, p_DatabaseName,
                                         p_ItemIdentifier, p_Language, p_Version));
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetItemBinaryData(p_SiteName, p_DatabaseName, p_ItemIdentifier, p_Language, p_Version), "GetItemBinaryData");
            s_Logger.Debug("Executed GetItemBinaryData");
            return retVal;
        }

        /// <summary>
        /// Returns the raw content of an Item in the database, based on the media uri, this only returns the latest version.
        /// </summary>
        /// <param name="p_ItemUri"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public SitecoreWebServiceBinaryData GetBinaryDataAtUri(string p_ItemUri) {
            s_Logger.Debug(string.Format("Entering GetBinaryDataAtUri with p_ItemUri='{0}'", p_ItemUri));
            // The operation name passed here is "GetItemBinaryData", not this method's own name.
            // Errors and the SOAP fault from this call are therefore reported under the name of
            // the other binary-data method.
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetItemBinaryData(p_ItemUri), "GetItemBinaryData");
            s_Logger.Debug("Executed GetItemBinaryData");
            return retVal;
        }

        /// <summary>
        /// Returns the list of items modified between two dates in the specified item tree.
        /// To save network bandwith the method only return a digest of information on each item instead of the whole item.
        /// Using this information the caller can then fetch items using the GetItem or GetItemDetails methods.
        /// </summary>
        /// <param name="p_SiteName"></param>
        /// <param name="p_DatabaseName"></param>
        /// <param name="p_ReferenceItem"></param>
        /// <param name="p_FromDate"></param>
        /// <param name="p_ToDate"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public ChangedItem[] GetChangedItems(string p_SiteName, string p_DatabaseName, string p_ReferenceItem, DateTime p_FromDate, DateTime p_ToDate) {
            s_Logger.Debug(string.Format("Entering GetChangedItems with p_SiteName='{0}', p_DatabaseName='{1}', p_ReferenceItem='{2}', p_FromDate='{3}', p_ToDate='{4}'", p_SiteName, p_DatabaseName, p_ReferenceItem,
                                         p_FromDate, p_ToDate));
            // The date range is forwarded without checking that p_FromDate comes before p_ToDate.
            // Only a digest of each changed item is returned, and callers fetch full items
            // separately.
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.GetChangedItems(p_SiteName, p_DatabaseName, p_ReferenceItem, p_FromDate, p_ToDate), "GetChangedItems");
            s_Logger.Debug(string.Format("Executed GetChangedItems: found {0} items", retVal == null ? "null" : retVal.Length.ToString()));
            return retVal;
        }

        /// <summary>
        /// Returns a refrence identifier that can be used to retrieve raw data about an item contained in a ContentField.
        /// </summary>
        /// <param name="p_ItemID"></param>
        /// <param name="p_DatabaseName"></param>
        /// <param name="p_Language"></param>
        /// <param name="p_Version"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public ContentField.ReferenceIdentifier GetReferenceIdentifier(string p_ItemID, string p_DatabaseName, string p_Language, int p_Version) {
            s_Logger.Debug(string.Format("Entering GetReferenceIdentifier with p_ItemId='{0}', p_DatabaseName='{1}', p_Language='{2}', p_Version='{3}'", p_ItemID, p_DatabaseName, p_Language, p_Version));
            // This method does its own try/catch instead of using TryCatchWrapper, but the result
            // is the same: the error is logged with its message and rethrown as a
            // AldevelSoapException with a server fault code.
            try {
                var retVal = m_SitecoreWrapper.GetReferenceIdentifier(p_ItemID, p_DatabaseName, p_Language, p_Version);
                s_Logger.Debug("Executed GetReferenceIdentifier");
                return retVal;
            } catch(Exception e) {
                s_Logger.Error("Error while executing GetReferenceIdentifier: " + e.Message, e);
                throw new AldevelSoapException(e, "GetReferenceIdentifier", WEB_SERVICE_NAMESPACE, SoapException.ServerFaultCode);
            }
        }

        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public int GetItemsCount(string p_ContentStartPath, string p_DatabaseName) {
            // The service takes the start path first and the database name second, but the wrapper
            // expects them the other way round. Keep this swap if either signature changes.
            return TryCatchWrapper(() => m_SitecoreWrapper.GetItemsCount(p_DatabaseName, p_ContentStartPath), "GetItemsCount");
        }
        #region Configuration methods

        /// <summary>
        /// Validates Sitecore authentication credentials
        /// </summary>
        /// <param name="p_Credentials"></param>
        /// <returns></returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public bool IsValidCredentials(SitecoreCredentials p_Credentials) {
            // p_Credentials is read before the wrapper is called. A null argument therefore throws
            // a NullReferenceException outside TryCatchWrapper instead of producing the usual
            // AldevelSoapException.
            s_Logger.Debug(string.Format("Entering IsValidCredentials for credentials with domain '{0}' and name '{1}'", p_Credentials.Domain, p_Credentials.Username));
            var retVal = TryCatchWrapper(() => m_SitecoreWrapper.IsValidCredentials(p_Credentials), "IsValidCredentials");
            s_Logger.Debug(string.Format("Executed IsValidCredentials: result is {0}", retVal));
            return retVal;
        }

        /// <summary>
        /// Returns a list of possible languages for a given database
        /// </summary>
        /// <param name="p_DatabaseName">Database's name</param>
        /// <returns>List<string> of possible languages</returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public List<string> GetDatabaseLanguages(string p_DatabaseName) {
            // This method and the configuration methods below log no entry or exit message of
            // their own. Only failures are logged, through TryCatchWrapper.
            return TryCatchWrapper(() => m_SitecoreWrapper.GetDatabaseLanguages(p_DatabaseName), "GetDatabaseLanguages");
        }

        /// <summary>
        /// Returns the default language of a given site
        /// </summary>
        /// <param name="p_TargetSite">Site's name</param>
        /// <returns>The default language as string</returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public string GetDefaultSiteLanguage(string p_TargetSite) {
            return TryCatchWrapper(() => m_SitecoreWrapper.GetDefaultSiteLanguage(p_TargetSite), "GetDefaultSiteLanguage");
        }

        /// <summary>
        /// Returns the database of a given site
        /// </summary>
        /// <param name="p_TargetSite">Site's name</param>
        /// <returns>The database name of the given site</returns>
        [SoapHeader("AuthorizationHeader")]
        [WebMethod]
        public string GetSiteDatabase(string p_TargetSite) {
            return TryCatchWrapper(() => m_SitecoreWrapper.GetSiteDatabase(p_TargetSite), "GetSiteDatabase");
        }

        /// <summary>
        /// Returns the starting path of a specific site
        /// </summary>
        /// <param name="p_TargetSite">Site's name</param>
        /// <returns>The starting path of the given site</returns>
        [SoapHeader("AuthorizationHeader")]
        [WebMethod]
        public string GetStartPath(string p_TargetSite) {
            return TryCatchWrapper(() => m_SitecoreWrapper.GetStartPath(p_TargetSite), "GetStartPath");
        }

        /// <summary>
        /// Returns the path of the media library
        /// </summary>
        /// <param name="p_DatabaseName">Database from which the media library will be indexed [master OR web]</param>
        /// <returns>The path of the media library</returns>
        [WebMethod]
        [SoapHeader("AuthorizationHeader")]
        public string GetMediaLibraryPath(string p_DatabaseName) {
            return TryCatchWrapper(() => m_SitecoreWrapper.GetMediaLibraryPath(p_DatabaseName), "GetMediaLibraryPath");
        }
        #endregion

        #region Private

        /// <summary>
        /// This returns null when the request carried no AuthorizationHeader, so the wrapper must
        /// handle a null credentials object. Do not move this call into the constructor, because
        /// the header is only bound once a web method starts running.
        /// </summary>
        private SitecoreCredentials GetCredentials() {
            SitecoreCredentials credentials = null;
            if (AuthorizationHeader != null) {
                credentials = AuthorizationHeader.Credentials;
            }
            return credentials;
        }

        /// <summary>
        /// Every wrapped web method goes through here, so a failure is logged under the method name
        /// and then rethrown as a AldevelSoapException carrying a server fault code. Callers
        /// therefore see a SOAP fault and never the raw exception. The original exception is passed
        /// along as the inner cause, so the details stay in the fault.
        /// </summary>
        private T TryCatchWrapper<T>(Func<T> p_Action, string p_MethodName) {
            try {
                return p_Action.Invoke();
            } catch (Exception e) {
                // The method name appears in the log line and is also passed to the SOAP
                // exception, so it should match the web method name for faults to be traced
                // correctly.
                s_Logger.Error(string.Format("An error occurred while calling method \"{0}\".", p_MethodName), e);
                throw new AldevelSoapException(e, p_MethodName, WEB_SERVICE_NAMESPACE, SoapException.ServerFaultCode);
            }
        }
        #endregion
    }
}
