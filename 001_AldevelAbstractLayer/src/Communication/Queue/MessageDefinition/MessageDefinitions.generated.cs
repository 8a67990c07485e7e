/*
 * Defines the data classes carried in queue messages: a document message with its file data,
 * metadata and permissions, a queue command header, and wrapper lists of key/value pairs,
 * permission levels, sets and members. Permissions nest three deep: SerializablePermissions holds
 * an ordered list of levels, each SerializablePermissionsLevel holds a list of sets, and each
 * SerializablePermissionsSet holds allowed and denied member groups plus anonymous-access flags.
 * The parameterless constructors create empty lists or member groups, so a new object can take Add
 * calls straight away. The other constructors check their arguments with Precondition before
 * storing them. Every property is a plain field wrapper with no validation, so a setter may put
 * null where a constructor had put a list.
 */
#pragma warning disable 1591

using System.Linq;

namespace Aldevel.AbstractLayer.Communication.Queue.MessageDefinition {
    public class SerializablePermissions {
        /// <summary>
        /// Copies the given levels into a new list, so later changes to the caller's sequence do
        /// not reach this object; only the list is new, and the level objects themselves are shared
        /// with the caller.
        /// </summary>
        public SerializablePermissions(System.Collections.Generic.IEnumerable<SerializablePermissionsLevel> p_PermissionsLevels) :
            base()
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_PermissionsLevels, () => p_PermissionsLevels);
            
            PermissionsLevels = new System.Collections.Generic.List<SerializablePermissionsLevel>(p_PermissionsLevels);
        }
        
        /// <summary>
        /// Appends to whatever list PermissionsLevels currently holds, in call order and without
        /// checking for duplicates; the precondition checks only the argument, so a list replaced
        /// with null through the setter makes this call throw a NullReferenceException.
        /// </summary>
        public void Add(SerializablePermissionsLevel p_PermissionsLevel)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_PermissionsLevel, () => p_PermissionsLevel);
            
            PermissionsLevels.Add(p_PermissionsLevel);
        }
        
        /// <summary>
        /// A public GetEnumerator lets a foreach loop run over the object itself, yielding each
        /// level in list order typed as object because the enumerator is non-generic; the
        /// precondition guards against a list set to null.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            Aldevel.Framework.CNL.Precondition.NotNull(PermissionsLevels, () => PermissionsLevels);
            
            return PermissionsLevels.GetEnumerator();
        }
        
        /// <summary>
        /// Starts with an empty level list so Add works without assigning PermissionsLevels first.
        /// </summary>
        public SerializablePermissions()
        {
            this.permissionsLevelsField = new System.Collections.Generic.List<SerializablePermissionsLevel>();
        }
        
        private System.Collections.Generic.List<SerializablePermissionsLevel> permissionsLevelsField;

        /// <summary>
        /// Exposes the live list, so adding through this property and adding through Add change the
        /// same list; the setter swaps the whole list out.
        /// </summary>
        public System.Collections.Generic.List<SerializablePermissionsLevel> PermissionsLevels
        {
            get
            {
                return this.permissionsLevelsField;
            }
            set
            {
                this.permissionsLevelsField = value;
            }
        }
    }
    
    public class SerializablePermissionsLevel {
        /// <summary>
        /// Appends a set to PermissionsSets in call order; the argument is checked for null, but
        /// the same set can be added more than once.
        /// </summary>
        public void Add(SerializablePermissionsSet p_PermissionsSet)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_PermissionsSet, () => p_PermissionsSet);
            
            PermissionsSets.Add(p_PermissionsSet);
        }
        
        public System.Collections.IEnumerator GetEnumerator()
        {
            Aldevel.Framework.CNL.Precondition.NotNull(PermissionsSets, () => PermissionsSets);
            
            return PermissionsSets.GetEnumerator();
        }
        
        /// <summary>
        /// False when the level has no sets, which is the state the parameterless constructor
        /// leaves it in.
        /// </summary>
        public bool Any()
        {
            return PermissionsSets.Any();
        }
        
        /// <summary>
        /// Returns the earliest set; LINQ First throws InvalidOperationException on an empty list,
        /// so call Any beforehand when the level may be empty.
        /// </summary>
        public SerializablePermissionsSet First()
        {
            return PermissionsSets.First();
        }
        
        /// <summary>
        /// Method which returns whether anonymous is allowed for all Security Sets.
        /// </summary>
        public bool HasAnonymousAllowedForAllSets()
        {
            // All returns true for an empty list, so a level with no sets counts as allowing
            // anonymous access; with sets [Allowed, Undefined] the result is false because
            // Undefined is not Allowed.
            return PermissionsSets.All(set => set.AnonymousUserState == AnonymousUserState.Allowed);
        }
        
        /// <summary>
        /// Method which returns whether anonymous is denied for at least one set.
        /// </summary>
        public bool HasAnonymousDeniedSet()
        {
            // Only an explicit Denied counts, so sets [Allowed, Undefined] give false here and
            // also false from HasAnonymousAllowedForAllSets; such a level is neither fully allowed
            // nor denied.
            return PermissionsSets.Any(set => set.AnonymousUserState == AnonymousUserState.Denied);
        }
        
        /// <summary>
        /// Empty list so Add, Any and the anonymous checks work on a fresh level; First would still
        /// throw until a set is added.
        /// </summary>
        public SerializablePermissionsLevel()
        {
            this.permissionsSetsField = new System.Collections.Generic.List<SerializablePermissionsSet>();
        }
        
        private string nameField;
        
        private System.Collections.Generic.List<SerializablePermissionsSet> permissionsSetsField;

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        public System.Collections.Generic.List<SerializablePermissionsSet> PermissionsSets
        {
            get
            {
                return this.permissionsSetsField;
            }
            set
            {
                this.permissionsSetsField = value;
            }
        }
    }
    
    public class SerializablePermissionsSet {
        
        /// <summary>
        /// Three-way anonymous state kept apart from the boolean IsAnonymousAllowed; this class
        /// never derives either one from the other.
        /// </summary>
        public AnonymousUserState AnonymousUserState { get; set; }
        
        public bool HasMembers
        {
            get
            {
                // Both member groups and their Values are checked before reading; the result is
                // true when either side has at least one entry, e.g. no allowed members and one
                // denied member gives true.
                Aldevel.Framework.CNL.Precondition.NotNull(AllowedMembers, () => AllowedMembers);
                Aldevel.Framework.CNL.Precondition.NotNull(AllowedMembers.Values, () => AllowedMembers.Values);
                Aldevel.Framework.CNL.Precondition.NotNull(DeniedMembers, () => DeniedMembers);
                Aldevel.Framework.CNL.Precondition.NotNull(DeniedMembers.Values, () => DeniedMembers.Values);
                
                return AllowedMembers.Values.Any() || DeniedMembers.Values.Any();
            }
        }
        
        /// <summary>
        /// Stores the given member groups by reference rather than copying them, and sets anonymous
        /// access to false and its state to Undefined until a caller changes them.
        /// </summary>
        public SerializablePermissionsSet(SerializableMembers p_AllowedMembers, SerializableMembers p_DeniedMembers)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_AllowedMembers, () => p_AllowedMembers);
            Aldevel.Framework.CNL.Precondition.NotNull(p_DeniedMembers, () => p_DeniedMembers);
            
            AllowedMembers = p_AllowedMembers;
            DeniedMembers = p_DeniedMembers;
            IsAnonymousAllowed = false;
            AnonymousUserState = AnonymousUserState.Undefined;
        }
        
        /// <summary>
        /// Creates empty allowed and denied groups so HasMembers reads false instead of meeting
        /// null; IsAnonymousAllowed keeps the bool default of false.
        /// </summary>
        public SerializablePermissionsSet()
        {
            this.deniedMembersField = new SerializableMembers();
            this.allowedMembersField = new SerializableMembers();
            this.AnonymousUserState = Aldevel.AbstractLayer.Communication.Queue.MessageDefinition.AnonymousUserState.Undefined;
        }
        
        private SerializableMembers allowedMembersField;
        
        private SerializableMembers deniedMembersField;
        
        private bool isAnonymousAllowedField;
        
        private string nameField;

        public SerializableMembers AllowedMembers
        {
            get
            {
                return this.allowedMembersField;
            }
            set
            {
                this.allowedMembersField = value;
            }
        }
        
        public SerializableMembers DeniedMembers
        {
            get
            {
                return this.deniedMembersField;
            }
            set
            {
                this.deniedMembersField = value;
            }
        }
        
        /// <summary>
        /// QueueSecuritiesMapper fills this flag from the source permission set, but it does not
        /// assign AnonymousUserState.
        /// </summary>
        public bool IsAnonymousAllowed
        {
            get
            {
                return this.isAnonymousAllowedField;
            }
            set
            {
                this.isAnonymousAllowedField = value;
            }
        }
        
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }
    
    /// <summary>
    /// Command header holding the command kind as text, when the command was issued, and the schema
    /// version it follows.
    /// </summary>
    public class AldevelQueueCommand {
        
        public System.DateTime CommandDate { get; set; }
        
        public string CommandType { get; set; }
        
        public int SchemaVersion { get; set; }
        
        /// <summary>
        /// Leaves CommandType null, SchemaVersion 0 and CommandDate at DateTime.MinValue, values
        /// the other constructors never produce.
        /// </summary>
        public AldevelQueueCommand()
        {
        }
        
        /// <summary>
        /// Stores the enum member's name via ToString as CommandType and stamps the current UTC
        /// time; a schema version of 0 or below fails the IsTrue check, so 1 is the lowest
        /// accepted.
        /// </summary>
        public AldevelQueueCommand(QueueCommands p_CommandType, int p_SchemaVersion)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_CommandType, () => p_CommandType);
            Aldevel.Framework.CNL.Precondition.IsTrue(p_SchemaVersion > 0, "The schema version must be greater than 0.");
            
            CommandType = p_CommandType.ToString();
            CommandDate = System.DateTime.UtcNow;
            SchemaVersion = p_SchemaVersion;
        }
        
        /// <summary>
        /// Same checks as the two-argument form, but keeps the caller's date as given, so its Kind,
        /// whether local, UTC or unspecified, is not converted.
        /// </summary>
        public AldevelQueueCommand(QueueCommands p_CommandType, int p_SchemaVersion, System.DateTime p_CommandDate)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_CommandType, () => p_CommandType);
            Aldevel.Framework.CNL.Precondition.IsTrue(p_SchemaVersion > 0, "The schema version must be greater than 0.");
            Aldevel.Framework.CNL.Precondition.NotNull(p_CommandDate, () => p_CommandDate);
            
            CommandType = p_CommandType.ToString();
            CommandDate = p_CommandDate;
            SchemaVersion = p_SchemaVersion;
        }
    }
    
    public class AldevelQueueMessage: AldevelQueueMessageBase {
        /// <summary>
        /// Starts with empty permissions and an empty metadata list; BinaryData,
        /// BinaryDataLocation, FileName and Id stay null until they are set.
        /// </summary>
        public AldevelQueueMessage()
        {
            this.permissionsField = new SerializablePermissions();
            this.metadataField = new System.Collections.Generic.List<StringKeyValuePair>();
        }
        
        private DocumentAction actionField;
        
        private byte[] binaryDataField;
        
        private BinaryDataLocation binaryDataLocationField;
        
        private string fileNameField;
        
        private string idField;
        
        private System.Collections.Generic.List<StringKeyValuePair> metadataField;
        
        private System.DateTime modifiedDateField;
        
        private System.DateTime modifiedDateUTCField;
        
        private bool mustDownloadBinaryDataField;
        
        private SerializablePermissions permissionsField;
        
        private bool isCompressedField;

        public DocumentAction Action
        {
            get
            {
                return this.actionField;
            }
            set
            {
                this.actionField = value;
            }
        }
        
        public byte[] BinaryData
        {
            get
            {
                return this.binaryDataField;
            }
            set
            {
                this.binaryDataField = value;
            }
        }
        
        public BinaryDataLocation BinaryDataLocation
        {
            get
            {
                return this.binaryDataLocationField;
            }
            set
            {
                this.binaryDataLocationField = value;
            }
        }
        
        public string FileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
            }
        }
        
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
        
        public System.Collections.Generic.List<StringKeyValuePair> Metadata
        {
            get
            {
                return this.metadataField;
            }
            set
            {
                this.metadataField = value;
            }
        }
        
        /// <summary>
        /// ModifiedDate and ModifiedDateUTC are separate fields; nothing in this class converts one
        /// into the other or keeps them in step.
        /// </summary>
        public System.DateTime ModifiedDate
        {
            get
            {
                return this.modifiedDateField;
            }
            set
            {
                this.modifiedDateField = value;
            }
        }
        
        public System.DateTime ModifiedDateUTC
        {
            get
            {
                return this.modifiedDateUTCField;
            }
            set
            {
                this.modifiedDateUTCField = value;
            }
        }
        
        public bool MustDownloadBinaryData
        {
            get
            {
                return this.mustDownloadBinaryDataField;
            }
            set
            {
                this.mustDownloadBinaryDataField = value;
            }
        }
        
        public SerializablePermissions Permissions
        {
            get
            {
                return this.permissionsField;
            }
            set
            {
                this.permissionsField = value;
            }
        }
        
        public bool IsCompressed
        {
            get
            {
                return this.isCompressedField;
            }
            set
            {
                this.isCompressedField = value;
            }
        }
    }
    
    /// <summary>
    /// Holds a single free-form string; nothing in this class limits its content or format.
    /// </summary>
    public class BinaryDataLocation {
        
        private string dataInformationField;

        public string DataInformation
        {
            get
            {
                return this.dataInformationField;
            }
            set
            {
                this.dataInformationField = value;
            }
        }
    }
    
    /// <summary>
    /// Key and value are independent strings; a list of these, such as Metadata, can hold repeated
    /// keys because nothing checks for uniqueness.
    /// </summary>
    public class StringKeyValuePair {
        
        private string keyField;
        
        private string valueField;

        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }
        
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>
    /// XmlInclude lets the serializer accept a AldevelQueueMessage wherever the base type is
    /// declared.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(AldevelQueueMessage))]
    public class AldevelQueueMessageBase {
        
        /// <summary>
        /// Schema version on the message base; unlike the AldevelQueueCommand constructors, nothing
        /// here requires it to be positive.
        /// </summary>
        private int schemaVersionField;

        public int SchemaVersion
        {
            get
            {
                return this.schemaVersionField;
            }
            set
            {
                this.schemaVersionField = value;
            }
        }
    }
    
    /// <summary>
    /// Wrapper whose only content is a list of key/value pairs, created empty.
    /// </summary>
    public class ArrayOfStringKeyValuePair {
        public ArrayOfStringKeyValuePair()
        {
            this.stringKeyValuePairField = new System.Collections.Generic.List<StringKeyValuePair>();
        }
        
        private System.Collections.Generic.List<StringKeyValuePair> stringKeyValuePairField;

        public System.Collections.Generic.List<StringKeyValuePair> StringKeyValuePair
        {
            get
            {
                return this.stringKeyValuePairField;
            }
            set
            {
                this.stringKeyValuePairField = value;
            }
        }
    }

    /// <summary>
    /// Wrapper whose only content is a list of permission levels, created empty.
    /// </summary>
    public class ArrayOfSerializablePermissionsLevel {
        public ArrayOfSerializablePermissionsLevel()
        {
            this.serializablePermissionsLevelField = new System.Collections.Generic.List<SerializablePermissionsLevel>();
        }
        
        private System.Collections.Generic.List<SerializablePermissionsLevel> serializablePermissionsLevelField;

        public System.Collections.Generic.List<SerializablePermissionsLevel> SerializablePermissionsLevel
        {
            get
            {
                return this.serializablePermissionsLevelField;
            }
            set
            {
                this.serializablePermissionsLevelField = value;
            }
        }
    }

    /// <summary>
    /// Wrapper whose only content is a list of permission sets, created empty.
    /// </summary>
    public class ArrayOfSerializablePermissionsSet {
        public ArrayOfSerializablePermissionsSet()
        {
            this.serializablePermissionsSetField = new System.Collections.Generic.List<SerializablePermissionsSet>();
        }
        
        private System.Collections.Generic.List<SerializablePermissionsSet> serializablePermissionsSetField;

        public System.Collections.Generic.List<SerializablePermissionsSet> SerializablePermissionsSet
        {
            get
            {
                return this.serializablePermissionsSetField;
            }
            set
            {
                this.serializablePermissionsSetField = value;
            }
        }
    }

    /// <summary>
    /// Wrapper holding a list of SerializableMember, the per-identity type that
    /// QueueSecuritiesMapper builds; the list starts empty.
    /// </summary>
    public class ArrayOfSerializableMember {
        public ArrayOfSerializableMember()
        {
            this.serializableMemberField = new System.Collections.Generic.List<SerializableMember>();
        }
        
        private System.Collections.Generic.List<SerializableMember> serializableMemberField;

        public System.Collections.Generic.List<SerializableMember> SerializableMember
        {
            get
            {
                return this.serializableMemberField;
            }
            set
            {
                this.serializableMemberField = value;
            }
        }
    }
}

#pragma warning restore 1591
