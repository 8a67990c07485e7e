/*
 * Each class and enum fixes its wire name and contract namespace through DataContract, so
 * DataContractSerializer matches it to the service's type whatever the CLR namespace is, and only
 * properties marked DataMember are written or read. Classes with no members still hold a contract
 * name but carry no data. Configurations nest: a collection and a source hold PermissionConfig
 * lists, a source holds security providers by key, a provider holds user identities, and system
 * statistics hold one InstanceStatistics for the master and one per mirror.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

// The admin service's data contracts that the plug-in sends and reads, with the members it uses.
namespace Aldevel.AdminService.AdminService
{
    /// <summary>
    /// With no DataMember properties it serializes as an empty element, and any child elements the
    /// service returns for it are skipped when read.
    /// </summary>
    [DataContract(Name = "AllSourceInformationConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class AllSourceInformationConfig
    {
    }

    [DataContract(Name = "CesAdministratorInformation", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class CesAdministratorInformation
    {
    }

    /// <summary>
    /// Name, description and permissions of a collection, in the shape CreateCollection sends.
    /// </summary>
    [DataContract(Name = "CollectionConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class CollectionConfig
    {
        /// <summary>
        /// A DataMember with no Name keeps the property name on the wire, and with no Order the
        /// serializer writes members in alphabetical order, so renaming a property here changes the
        /// contract the service sees.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// When this element is missing from a reply the property stays null, since the serializer
        /// runs no constructor that could set a default list.
        /// </summary>
        [DataMember]
        public List<PermissionConfig> Permissions { get; set; }
    }

    [DataContract(Name = "CrawlerConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class CrawlerConfig
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string AssemblyPath { get; set; }
    }

    [DataContract(Name = "CrawlerSourceParameterDefinition", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class CrawlerSourceParameterDefinition
    {
    }

    [DataContract(Name = "DetailedTaskConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class DetailedTaskConfig
    {
    }

    [DataContract(Name = "DocumentTypesSetsConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class DocumentTypesSetsConfig
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Each entry pairs a name with its file extensions and a DocumentTypeAction.
        /// </summary>
        [DataMember]
        public List<DocumentTypeConfig> DocumentTypes { get; set; }
    }

    [DataContract(Name = "ExportedTag", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class ExportedTag
    {
    }

    [DataContract(Name = "FieldConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class FieldConfig
    {
        /// <summary>
        /// Each boolean is sent even when false, because the serializer writes default values
        /// unless EmitDefaultValue is turned off.
        /// </summary>
        [DataMember]
        public bool AllowFacetedSearchOnAFieldContainingMultipleValues { get; set; }

        [DataMember]
        public bool AllowFacetedSearchOnThisField { get; set; }

        [DataMember]
        public bool AllowToSortQueryResultsByThisField { get; set; }

        [DataMember]
        public string DateFormat { get; set; }

        [DataMember]
        public string DefaultValue { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string FieldName { get; set; }

        [DataMember]
        public string FieldsSet { get; set; }

        /// <summary>
        /// Travels as the member name through EnumMember, so what goes on the wire depends on the
        /// names in FieldType, not on their numbers.
        /// </summary>
        [DataMember]
        public FieldType FieldType { get; set; }

        [DataMember]
        public bool IncludeForFieldQueries { get; set; }

        [DataMember]
        public bool IncludeForFreeTextQueries { get; set; }

        [DataMember]
        public bool IncludeInResults { get; set; }

        [DataMember]
        public string MetaDataName { get; set; }

        /// <summary>
        /// FieldSourceType has the single member Sitecore, so a reply carrying any other source
        /// type cannot be read into this property.
        /// </summary>
        [DataMember]
        public FieldSourceType SourceType { get; set; }
    }

    [DataContract(Name = "FieldSetInformation", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class FieldSetInformation
    {
        [DataMember]
        public string Name { get; set; }
    }

    [DataContract(Name = "ForeignKeyConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class ForeignKeyConfig
    {
        [DataMember]
        public string KeyField { get; set; }

        [DataMember]
        public string ValueField { get; set; }
    }

    /// <summary>
    /// Returned by GetCesLicense, while UpdateCesLicense sends only the license text as a string.
    /// </summary>
    [DataContract(Name = "LicenseConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class LicenseConfig
    {
        [DataMember]
        public string CustomerName { get; set; }

        [DataMember]
        public DateTime ExpirationDate { get; set; }

        [DataMember]
        public bool Expires { get; set; }

        [DataMember]
        public string LicenseText { get; set; }
    }

    [DataContract(Name = "MirrorConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class MirrorConfig
    {
    }

    [DataContract(Name = "RankingConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class RankingConfig
    {
        [DataMember]
        public string RankingIgnoredFields { get; set; }
    }

    [DataContract(Name = "RejectedFieldInformation", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class RejectedFieldInformation
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// WCF's ExceptionDetail, which carries the type, message, stack trace and inner detail of
        /// the exception reported with this rejected field.
        /// </summary>
        [DataMember]
        public System.ServiceModel.ExceptionDetail Exception { get; set; }
    }

    /// <summary>
    /// Sent by AddSecurityProvider and UpdateSecurityProvider; reading a provider back goes through
    /// SecurityProviderInformation instead.
    /// </summary>
    [DataContract(Name = "SecurityProviderConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class SecurityProviderConfig
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string TypeName { get; set; }

        [DataMember]
        public string DllName { get; set; }

        /// <summary>
        /// Parameters here are a name-to-value dictionary, whereas SecurityProviderInformation
        /// returns them as a list of ParameterInformation pairs.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> Parameters { get; set; }

        [DataMember]
        public Dictionary<string, string> CascadingSecurityProviders { get; set; }

        /// <summary>
        /// User identities are keyed by string, and each value carries its own Id, name, user name
        /// and password.
        /// </summary>
        [DataMember]
        public Dictionary<string, UserIdentityConfig> UserIdentities { get; set; }
    }

    [DataContract(Name = "SecurityProviderInformation", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class SecurityProviderInformation
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string TypeName { get; set; }

        [DataMember]
        public List<ParameterInformation> Parameters { get; set; }
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// Sent by CreateSource and UpdateSourceConfiguration and returned by GetSourceConfiguration,
    /// so the same shape serves both writing and reading a source.
    /// </summary>
    [DataContract(Name = "SourceConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class SourceConfig
    {
        [DataMember]
        public string CrawlerName { get; set; }

        [DataMember]
        public string DocumentTypesSetName { get; set; }

        [DataMember]
        public string FieldSetName { get; set; }

        [DataMember]
        public bool IndexSecurity { get; set; }

        [DataMember]
        public bool MergeSpecificPermissions { get; set; }

        /// <summary>
        /// A dictionary goes on the wire as a sequence of key and value entries, in the
        /// dictionary's enumeration order.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> Parameters { get; set; }

        [DataMember]
        public List<PermissionConfig> Permissions { get; set; }

        /// <summary>
        /// Each key maps to a full SecurityProviderConfig, so a source's configuration carries its
        /// providers' settings within the same object.
        /// </summary>
        [DataMember]
        public Dictionary<string, SecurityProviderConfig> SecurityProviders { get; set; }

        [DataMember]
        public string SourceName { get; set; }

        [DataMember]
        public string StartingAddress { get; set; }

        [DataMember]
        public bool UseClickableUriAsBasePath { get; set; }
    }

    [DataContract(Name = "SourceInformation", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class SourceInformation
    {
    }

    [DataContract(Name = "SourceInformationConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class SourceInformationConfig
    {
    }

    [DataContract(Name = "SuperUserToken", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class SuperUserToken
    {
    }

    [DataContract(Name = "SystemStatistics", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class SystemStatistics
    {
        [DataMember]
        public InstanceStatistics MasterInstance { get; set; }

        [DataMember]
        public List<InstanceStatistics> Mirrors { get; set; }
    }

    [DataContract(Name = "SystemStatisticsConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class SystemStatisticsConfig
    {
    }

    [DataContract(Name = "TagField", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class TagField
    {
    }

    [DataContract(Name = "ThesaurusEntry", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class ThesaurusEntry
    {
    }

    /// <summary>
    /// Returned by GetUserIdentities, sent by UpdateUserIdentity, and nested by key in
    /// SecurityProviderConfig.
    /// </summary>
    [DataContract(Name = "UserIdentityConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class UserIdentityConfig
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }
    }

    [DataContract(Name = "DocumentTypeConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class DocumentTypeConfig
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DocumentTypeAction Action { get; set; }

        /// <summary>
        /// Written as a sequence of string elements in the serializer's array namespace rather than
        /// in the contract namespace.
        /// </summary>
        [DataMember]
        public List<string> FileExtensions { get; set; }
    }

    [DataContract(Name = "InstanceStatistics", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class InstanceStatistics
    {
        [DataMember]
        public long NumberOfDocuments { get; set; }

        [DataMember]
        public int CesBuildNumber { get; set; }
    }

    [DataContract(Name = "ParameterInformation", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class ParameterInformation
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }
    }

    [DataContract(Name = "PermissionConfig", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public class PermissionConfig
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string SecurityProviderName { get; set; }

        [DataMember]
        public bool Allowed { get; set; }

        [DataMember]
        public TypeEnum Type { get; set; }

        /// <summary>
        /// The contract name includes the outer type's name, so it has to equal the service's
        /// nested enum name exactly for values to be matched.
        /// </summary>
        [DataContract(Name = "PermissionConfig.TypeEnum", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
        public enum TypeEnum
        {
            /// <summary>
            /// PRINCIPAL is the only value, so permissions of any other type cannot be read or
            /// sent; the upper-case name is what goes on the wire.
            /// </summary>
            [EnumMember] PRINCIPAL
        }
    }

    [DataContract(Name = "DocumentTypeAction", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public enum DocumentTypeAction
    {
        /// <summary>
        /// Marked with EnumMember, each member travels by its name, Blacklist or Discard.
        /// </summary>
        [EnumMember] Blacklist,
        [EnumMember] Discard
    }

    /// <summary>
    /// Kept in the order and values of the framework's FieldType, which it is cast to and from.
    /// </summary>
    [DataContract(Name = "FieldType", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public enum FieldType
    {
        /// <summary>
        /// Long has the value 0 and each following member one more, up to LargeString at 5; the
        /// casts depend on exactly this numbering.
        /// </summary>
        [EnumMember] Long,
        [EnumMember] Long64,
        [EnumMember] Double,
        [EnumMember] SmallString,
        [EnumMember] Date,
        [EnumMember] LargeString
    }

    [DataContract(Name = "FieldSourceType", Namespace = "http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public enum FieldSourceType
    {
        [EnumMember] Sitecore
    }
}
