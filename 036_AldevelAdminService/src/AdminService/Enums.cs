namespace Aldevel.AdminService.AdminService
{
    /// <summary>
    /// Specifies the type of change that an online document is undergoing while the index is being updated.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="RefreshStatus", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public enum RefreshStatus : int {
        
        /// <summary>
        /// DataContractSerializer writes an EnumMember without a Value as the member's name, so
        /// these names are the values sent on the wire. Renaming a member breaks the exchange with
        /// the service even when its number stays the same. Zero is also default(RefreshStatus), so
        /// a field that was never set reads as RefreshStatusNotStarted.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RefreshStatusNotStarted = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RefreshStatusRefreshing = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RefreshStatusPaused = 2,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RefreshStatusInterrupted = 3,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RefreshStatusStopped = 4,
        
        /// <summary>
        /// The numbers run from 0 to 5 without gaps. A name from the service that matches none of
        /// these members makes deserialization throw rather than arrive as a raw int.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RefreshStatusFinished = 5,
    }
    
    /// <summary>
    /// Types of refresh operations that can be triggered on the index.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="RefreshType", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public enum RefreshType : int {
        
        /// <summary>
        /// Zero is default(RefreshType), so a request whose type was never set carries
        /// RefreshTypeRefresh.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RefreshTypeRefresh = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RefreshTypeRebuildAll = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RefreshTypeIncremental = 2,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RefreshTypeRefreshURI = 3,
    }
    
    /// <summary>
    /// Specifies the types of uses of a resource.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ResourceUsageType", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public enum ResourceUsageType : int {
        
        /// <summary>
        /// Zero is default(ResourceUsageType), so an unset usage reads as ResourceUsageTypeSystem.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ResourceUsageTypeSystem = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ResourceUsageTypeConverter = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ResourceUsageTypeMirror = 2,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ResourceUsageTypeSlice = 3,
    }
    
    /// <summary>
    /// Specifies a time interval.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ScheduleIntervalType", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public enum ScheduleIntervalType : int {
        
        /// <summary>
        /// Zero is default(ScheduleIntervalType), so a schedule whose interval was never set reads
        /// as hourly.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ScheduleIntervalTypeHour = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ScheduleIntervalTypeDay = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ScheduleIntervalTypeWeek = 2,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ScheduleIntervalTypeMonth = 3,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ScheduleIntervalTypeFixedInterval = 4,
    }
    
    /// <summary>
    /// Specifies selectable days of the week.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="WeekDay", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public enum WeekDay : int {
        
        /// <summary>
        /// The numbering matches System.DayOfWeek, from Sunday as 0 to Saturday as 6, so casting
        /// between the two maps by number. For example, (WeekDay)DayOfWeek.Friday is WeekDayFriday,
        /// which is 5. The names differ because of the WeekDay prefix, so parsing a DayOfWeek name
        /// into this type fails.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        WeekDaySunday = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        WeekDayMonday = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        WeekDayTuesday = 2,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        WeekDayWednesday = 3,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        WeekDayThursday = 4,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        WeekDayFriday = 5,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        WeekDaySaturday = 6,
    }
}

namespace Aldevel.AdminService.AdminService
{
    /// <summary>
    /// Indicates the refresh status of a source.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SourceStatus", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.AdminService")]
    public enum SourceStatus : int
    {
        /// <summary>
        /// This contract uses the Aldevel.CES.AdminService data contract namespace, unlike the
        /// other enums here, which use Aldevel.CES.Admin. The namespace and the member names must
        /// both match the service's for values to deserialize. Outdated is 0, so
        /// default(SourceStatus) reads as Outdated rather than NotStarted.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Outdated = 0,
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        NotStarted = 1,
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        UpToDate = 2,
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Updating = 3,
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        DOWN = 4
    }

    /// <summary>
    /// Specifies the type of a scheduled task.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="TaskType", Namespace="http://schemas.datacontract.org/2004/07/Aldevel.CES.Admin")]
    public enum TaskType : int
    {

        /// <summary>
        /// Triggers a periodic state refresh task on a Aldevel® source.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypeCrawlerState = 0,

        /// <summary>
        /// Triggers a periodic full or incremental source refresh task on a Aldevel® source.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypePeriodicRefresh = 1,

        /// <summary>
        /// Refreshes the index entries for URIs that match a given regular expression at a specific time.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypeRefreshURI = 2,

        /// <summary>
        /// Triggers a read-only state task.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypeReadOnlyState = 3,

        /// <summary>
        /// Refreshes local group documents on an active directory source.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypeRefreshLocalGroups = 4,

        /// <summary>
        /// Updates user rating information on index documents.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypeUpdateDocumentsRatings = 5,

        /// <summary>
        /// Force a stop of the periodic refresh.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypePeriodicRefreshStop = 6,

        /// <summary>
        /// Force a pause of the periodic refresh.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypePeriodicRefreshPause = 7,

        /// <summary>
        /// Force a resume of the periodic refresh.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypePeriodicRefreshResume = 8,

        /// <summary>
        /// Indexes CES logs generated by the services and adds them to a common log source.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypeIndexLogs = 9,

        /// <summary>
        /// Reports the nano-stats generated by the services.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypeReportNanoStats = 10,

        /// <summary>
        /// Sets the off-peak period.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TaskTypeOffPeakPeriod = 11
    }
}
