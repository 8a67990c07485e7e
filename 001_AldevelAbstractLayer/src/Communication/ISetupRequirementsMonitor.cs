namespace Aldevel.AbstractLayer.Communication
{
    using Aldevel.Framework.Databases;

    /// <summary>
    /// Define the interface for objects that can detect a setup requirements.
    /// </summary>
    public interface ISetupRequirementsMonitor
    {
        /// <summary>
        /// Signals the monitor a setup requirements is executing.
        /// </summary>
        void EnterSetupRequirements();
        
        /// <summary>
        /// Signals the monitor a setup requirements has exited.
        /// </summary>
        void ExitSetupRequirements();

        /// <summary>
        /// Marks all setups requirements as invalid.
        /// </summary>
        void InvalidateSetupRequirements();

        /// <summary>
        /// Signals the monitor setup requirements are complete for now.
        /// </summary>
        void SetupRequirementsCompleted();
    }

    /// <summary>
    /// Defines the class used to create <see cref="ISetupRequirementsMonitor"/>.
    /// </summary>
    public interface ISetupRequirementsMonitorFactory
    {
        /// <summary>
        /// Create an <see cref="ISetupRequirementsMonitor"/> instance.
        /// </summary>
        /// <param name="p_DatabaseProperties">
        /// The properties of the database an setup requirements monitor will perform its monitoring on.
        /// </param>
        /// <returns>An <see cref="ISetupRequirementsMonitor"/> instance.</returns>
        ISetupRequirementsMonitor Create(IIndexDatabaseProperties p_DatabaseProperties);
    }
}
