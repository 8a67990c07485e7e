/*
 * Contract for reading a Sitecore instance: items and their details, security rules, domains,
 * roles and users, binary data, changed items, and site settings. Most calls take a database name
 * and an item identifier, and several also take a site, language and version. The domain listings
 * take a page index and a page size.
 */
using System;
using System.Collections.Generic;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Security;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Wrapper
{
  public interface ISitecoreWrapper
  {
    /// <summary>
    /// Credentials held by the wrapper; IsValidCredentials checks a separate set passed in.
    /// </summary>
    SitecoreCredentials Credentials { get; }

    List<SitecoreWebServiceItem> GetSubItems(string p_DatabaseName, string p_ItemIdentifier);

    SitecoreWebServiceItem GetItem(string p_DatabaseName, string p_ItemIdentifier);

    SitecoreWebServiceItem GetItemDetails(string p_SiteName, string p_DatabaseName, string p_ItemIdentifier, string p_Language, int p_Version);

    IEnumerable<SitecoreWebServiceReadAccessRule> GetItemSecurityDetails(string p_DatabaseName, string p_ItemIdentifier);

    IEnumerable<string> GetDomainNames();

    IEnumerable<SitecoreWebServiceAccount> GetRolesContainingAnonymous(string p_ExtranetDomainName);

    IEnumerable<SitecoreWebServiceAccount> GetRoleMembers(string p_RoleName);

    bool GetIsEveryoneRole(string p_RoleName);

    IEnumerable<SitecoreWebServiceMember> GetUserMembers(string p_UserName);

    IEnumerable<SitecoreWebServiceUserMembers> GetUserMembersForDomain(string p_Domain, int p_PageIndex, int p_PageSize);

    IEnumerable<SitecoreWebServiceAccount> GetUsersForDomain(string p_DomainName, int p_PageIndex, int p_PageSize);

    /// <summary>
    /// Unlike the other paged listings, this one also sets an out Boolean for the caller.
    /// </summary>
    IEnumerable<SitecoreWebServiceAccount> GetAdministratorsForDomain(string p_DomainName, int p_PageIndex, int p_PageSize, out bool p_Done);

    /// <summary>
    /// One overload takes an item URI string, the other the site, database, identifier, language
    /// and version as separate parts.
    /// </summary>
    SitecoreWebServiceBinaryData GetItemBinaryData(string p_ItemUri);

    SitecoreWebServiceBinaryData GetItemBinaryData(string p_SiteName, string p_DatabaseName, string p_ItemIdentifier, string p_Language, int p_Version);

    /// <summary>
    /// Takes a date range as two DateTime values and returns an array rather than a sequence.
    /// </summary>
    ChangedItem[] GetChangedItems(string p_SiteName, string p_DatabaseName, string p_ItemIdentifier, DateTime p_FromDate, DateTime p_ToDate);

    ContentField.ReferenceIdentifier GetReferenceIdentifier(string p_ItemID, string p_DatabaseName, string p_Language, int p_Version);

    int GetItemsCount(string p_DatabaseName, string p_ContentStartPath);

    bool IsValidCredentials(SitecoreCredentials p_Credentials);

    List<string> GetDatabaseLanguages(string p_DatabaseName);

    string GetDefaultSiteLanguage(string p_TargetSite);

    string GetSiteDatabase(string p_TargetSite);

    string GetStartPath(string p_TargetSite);

    string GetMediaLibraryPath(string p_DatabaseName);
  }
}
