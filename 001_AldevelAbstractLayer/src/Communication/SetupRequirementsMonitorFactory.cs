namespace Aldevel.AbstractLayer.Communication
{
	#region Using Directives

	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Databases;

	#endregion

	/// <summary>
	/// This class creates SetupRequirementsMonitor.
	/// </summary>
	public class SetupRequirementsMonitorFactory : ISetupRequirementsMonitorFactory
	{
		/// <summary>
		/// Create the SetupRequirementsMonitor instance.
		/// </summary>
		/// <param name="p_DatabaseProperties">Database properties.</param>
		/// <returns>SetupRequirementsMonitor instance.</returns>
		public ISetupRequirementsMonitor Create(IIndexDatabaseProperties p_DatabaseProperties)
		{
			// The argument is checked here as well as in the monitor constructor, so a null value
			// fails before any monitor is built.
			Precondition.NotNull(p_DatabaseProperties, () => p_DatabaseProperties);

			return new SetupRequirementsMonitor(p_DatabaseProperties);
		}
	}
}
