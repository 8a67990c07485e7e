using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.AdminService.AdminService {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CesMasterInformation", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.AdminService.CesInformation")]
    [System.SerializableAttribute()]
    public class CesMasterInformation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private static readonly Aldevel.Framework.Log.ILogger s_Logger = Aldevel.Framework.Log.AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<CesAcceptedConnection> acceptedConnectionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string certStoreFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string configFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string convertersFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string crawlersFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string indexFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string logFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string realtimeIndexingFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string realtimeIndexingTempFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sliceFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tempFilesAbsolutePathField;
        
        public static implicit operator CesMasterInformation(Aldevel.Framework.Configuration.CesMasterInformation p_MasterInformation) {
            s_Logger.TraceEntering("CesMasterInformation");
            Precondition.NotNull(p_MasterInformation, () => p_MasterInformation);
            
            System.Collections.Generic.List<CesAcceptedConnection> acceptedConnections = null;
            if (p_MasterInformation.AcceptedConnections != null) {
                acceptedConnections = p_MasterInformation.AcceptedConnections.Select(frameworkAcceptedConnection => (CesAcceptedConnection)frameworkAcceptedConnection).ToList();
            }
            
            CesMasterInformation masterInformation = new CesMasterInformation();
            masterInformation.AcceptedConnections = acceptedConnections;
            masterInformation.CertStoreFilesAbsolutePath = p_MasterInformation.CertStoreFilesAbsolutePath;
            masterInformation.ConfigFilesAbsolutePath = p_MasterInformation.ConfigFilesAbsolutePath;
            masterInformation.ConvertersFilesAbsolutePath = p_MasterInformation.ConvertersFilesAbsolutePath;
            masterInformation.CrawlersFilesAbsolutePath = p_MasterInformation.CrawlersFilesAbsolutePath;
            masterInformation.Id = p_MasterInformation.Id;
            masterInformation.IndexFilesAbsolutePath = p_MasterInformation.IndexFilesAbsolutePath;
            masterInformation.LogFilesAbsolutePath = p_MasterInformation.LogFilesAbsolutePath;
            masterInformation.SliceFilesAbsolutePath = p_MasterInformation.SliceFilesAbsolutePath;
            masterInformation.TempFilesAbsolutePath = p_MasterInformation.TempFilesAbsolutePath;
            masterInformation.RealtimeIndexingFilesAbsolutePath = p_MasterInformation.RealtimeIndexingFilesAbsolutePath;
            masterInformation.RealtimeIndexingTempFilesAbsolutePath = p_MasterInformation.RealtimeIndexingTempFilesAbsolutePath;
            
            s_Logger.TraceExiting("CesMasterInformation");
            return masterInformation;
        }
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<CesAcceptedConnection> AcceptedConnections {
            get {
                return this.acceptedConnectionsField;
            }
            set {
                if ((object.ReferenceEquals(this.acceptedConnectionsField, value) != true)) {
                    this.acceptedConnectionsField = value;
                    this.RaisePropertyChanged("AcceptedConnections");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CertStoreFilesAbsolutePath {
            get {
                return this.certStoreFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.certStoreFilesAbsolutePathField, value) != true)) {
                    this.certStoreFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("CertStoreFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConfigFilesAbsolutePath {
            get {
                return this.configFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.configFilesAbsolutePathField, value) != true)) {
                    this.configFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("ConfigFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConvertersFilesAbsolutePath {
            get {
                return this.convertersFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.convertersFilesAbsolutePathField, value) != true)) {
                    this.convertersFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("ConvertersFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CrawlersFilesAbsolutePath {
            get {
                return this.crawlersFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.crawlersFilesAbsolutePathField, value) != true)) {
                    this.crawlersFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("CrawlersFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                if ((object.ReferenceEquals(this.idField, value) != true)) {
                    this.idField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IndexFilesAbsolutePath {
            get {
                return this.indexFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.indexFilesAbsolutePathField, value) != true)) {
                    this.indexFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("IndexFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogFilesAbsolutePath {
            get {
                return this.logFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.logFilesAbsolutePathField, value) != true)) {
                    this.logFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("LogFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RealtimeIndexingFilesAbsolutePath {
            get {
                return this.realtimeIndexingFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.realtimeIndexingFilesAbsolutePathField, value) != true)) {
                    this.realtimeIndexingFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("RealtimeIndexingFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RealtimeIndexingTempFilesAbsolutePath {
            get {
                return this.realtimeIndexingTempFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.realtimeIndexingTempFilesAbsolutePathField, value) != true)) {
                    this.realtimeIndexingTempFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("RealtimeIndexingTempFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SliceFilesAbsolutePath {
            get {
                return this.sliceFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.sliceFilesAbsolutePathField, value) != true)) {
                    this.sliceFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("SliceFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TempFilesAbsolutePath {
            get {
                return this.tempFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.tempFilesAbsolutePathField, value) != true)) {
                    this.tempFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("TempFilesAbsolutePath");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CesAcceptedConnection", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.AdminService.CesInformation")]
    [System.SerializableAttribute()]
    public class CesAcceptedConnection : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private static readonly Aldevel.Framework.Log.ILogger s_Logger = Aldevel.Framework.Log.AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string connectionComponentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int connectionPortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string connectionTypeField;
        
        public static implicit operator CesAcceptedConnection(Aldevel.Framework.Configuration.CesAcceptedConnection p_AcceptedConnection) {
            s_Logger.TraceEntering("op_Implicit");
            Precondition.NotNull(p_AcceptedConnection, () => p_AcceptedConnection);
            
            CesAcceptedConnection acceptedConnection = new CesAcceptedConnection();
            acceptedConnection.ConnectionComponent = p_AcceptedConnection.ConnectionComponent.ToString();
            acceptedConnection.ConnectionPort = p_AcceptedConnection.ConnectionPort;
            acceptedConnection.ConnectionType = p_AcceptedConnection.ConnectionType.ToString();
            
            s_Logger.TraceExiting("op_Implicit");
            return acceptedConnection;
        }
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConnectionComponent {
            get {
                return this.connectionComponentField;
            }
            set {
                if ((object.ReferenceEquals(this.connectionComponentField, value) != true)) {
                    this.connectionComponentField = value;
                    this.RaisePropertyChanged("ConnectionComponent");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ConnectionPort {
            get {
                return this.connectionPortField;
            }
            set {
                if ((this.connectionPortField.Equals(value) != true)) {
                    this.connectionPortField = value;
                    this.RaisePropertyChanged("ConnectionPort");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConnectionType {
            get {
                return this.connectionTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.connectionTypeField, value) != true)) {
                    this.connectionTypeField = value;
                    this.RaisePropertyChanged("ConnectionType");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TopResultEntry", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.AdminService.ReturnValues")]
    [System.SerializableAttribute()]
    public class TopResultEntry : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool bypassCollectionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<TopResultDocument> documentsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool enabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int idField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<TopResultQuery> queriesField;

        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BypassCollection {
            get {
                return this.bypassCollectionField;
            }
            set {
                if ((this.bypassCollectionField.Equals(value) != true)) {
                    this.bypassCollectionField = value;
                    this.RaisePropertyChanged("BypassCollection");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<TopResultDocument> Documents {
            get {
                return this.documentsField;
            }
            set {
                if ((object.ReferenceEquals(this.documentsField, value) != true)) {
                    this.documentsField = value;
                    this.RaisePropertyChanged("Documents");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                if ((this.enabledField.Equals(value) != true)) {
                    this.enabledField = value;
                    this.RaisePropertyChanged("Enabled");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.idField;
            }
            set {
                if ((this.idField.Equals(value) != true)) {
                    this.idField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<TopResultQuery> Queries {
            get {
                return this.queriesField;
            }
            set {
                if ((object.ReferenceEquals(this.queriesField, value) != true)) {
                    this.queriesField = value;
                    this.RaisePropertyChanged("Queries");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TopResultDocument", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.AdminService.ReturnValues")]
    [System.SerializableAttribute()]
    public class TopResultDocument : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string collectionNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int rankField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sourceNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string uriField;

        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CollectionName {
            get {
                return this.collectionNameField;
            }
            set {
                if ((object.ReferenceEquals(this.collectionNameField, value) != true)) {
                    this.collectionNameField = value;
                    this.RaisePropertyChanged("CollectionName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Rank {
            get {
                return this.rankField;
            }
            set {
                if ((this.rankField.Equals(value) != true)) {
                    this.rankField = value;
                    this.RaisePropertyChanged("Rank");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SourceName {
            get {
                return this.sourceNameField;
            }
            set {
                if ((object.ReferenceEquals(this.sourceNameField, value) != true)) {
                    this.sourceNameField = value;
                    this.RaisePropertyChanged("SourceName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Uri {
            get {
                return this.uriField;
            }
            set {
                if ((object.ReferenceEquals(this.uriField, value) != true)) {
                    this.uriField = value;
                    this.RaisePropertyChanged("Uri");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TopResultQuery", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.AdminService.ReturnValues")]
    [System.SerializableAttribute()]
    public class TopResultQuery : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string queryField;

        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Query {
            get {
                return this.queryField;
            }
            set {
                if ((object.ReferenceEquals(this.queryField, value) != true)) {
                    this.queryField = value;
                    this.RaisePropertyChanged("Query");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CesMirrorInformation", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.AdminService.CesInformation")]
    [System.SerializableAttribute()]
    public class CesMirrorInformation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<CesAcceptedConnection> acceptedConnectionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string indexFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string realtimeIndexingFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string realtimeIndexingTempFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sliceFilesAbsolutePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tempFilesAbsolutePathField;

        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<CesAcceptedConnection> AcceptedConnections {
            get {
                return this.acceptedConnectionsField;
            }
            set {
                if ((object.ReferenceEquals(this.acceptedConnectionsField, value) != true)) {
                    this.acceptedConnectionsField = value;
                    this.RaisePropertyChanged("AcceptedConnections");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                if ((object.ReferenceEquals(this.idField, value) != true)) {
                    this.idField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IndexFilesAbsolutePath {
            get {
                return this.indexFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.indexFilesAbsolutePathField, value) != true)) {
                    this.indexFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("IndexFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RealtimeIndexingFilesAbsolutePath {
            get {
                return this.realtimeIndexingFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.realtimeIndexingFilesAbsolutePathField, value) != true)) {
                    this.realtimeIndexingFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("RealtimeIndexingFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RealtimeIndexingTempFilesAbsolutePath {
            get {
                return this.realtimeIndexingTempFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.realtimeIndexingTempFilesAbsolutePathField, value) != true)) {
                    this.realtimeIndexingTempFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("RealtimeIndexingTempFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SliceFilesAbsolutePath {
            get {
                return this.sliceFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.sliceFilesAbsolutePathField, value) != true)) {
                    this.sliceFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("SliceFilesAbsolutePath");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TempFilesAbsolutePath {
            get {
                return this.tempFilesAbsolutePathField;
            }
            set {
                if ((object.ReferenceEquals(this.tempFilesAbsolutePathField, value) != true)) {
                    this.tempFilesAbsolutePathField = value;
                    this.RaisePropertyChanged("TempFilesAbsolutePath");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
