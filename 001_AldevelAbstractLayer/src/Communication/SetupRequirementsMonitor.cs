namespace Aldevel.AbstractLayer.Communication
{
	#region Using Directives

	using System;
	using System.Threading;

	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Databases;
	using Aldevel.Framework.Log;

	#endregion

	/// <summary>
	/// This class monitors the execution of the setup requirement.
	/// </summary>
	public class SetupRequirementsMonitor : ISetupRequirementsMonitor, IDisposable
	{
		#region Fields

		/// <summary>
		/// True if next time entering the setup requirement the search index will need to be recreated.
		/// False otherwise.
		/// </summary>
		internal bool InvalidateNextSetupRequirements { get; private set; }

		/// <summary>
		/// Semaphore controlling the enter of setup requirements.
		/// </summary>
		private readonly Semaphore m_SetupRequirementsSemaphore;

		/// <summary>
		/// Lock to obtain access to the invalidate setup requirements.
		/// </summary>
		private readonly object m_InvalidateSetupRequirementsLock;

		/// <summary>
		/// Wrapper used to access Sitecore indexes.
		/// </summary>
		private readonly IIndexDatabaseProperties m_DatabaseProperties;

		/// <summary>
		/// Instance used for logging.
		/// </summary>
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Constructor

		/// <summary>
		/// Create a SetupRequirementsMonitor instance.
		/// </summary>
		/// <param name="p_DatabaseProperties">Index properties.</param>
		internal SetupRequirementsMonitor(IIndexDatabaseProperties p_DatabaseProperties)
		{
			Precondition.NotNull(p_DatabaseProperties, () => p_DatabaseProperties);

			m_DatabaseProperties = p_DatabaseProperties;
			// A count of 1 with a maximum of 1 lets one caller hold setup at a time; a second
			// Release without a WaitOne throws SemaphoreFullException.
			m_SetupRequirementsSemaphore = new Semaphore(1, 1);
			m_InvalidateSetupRequirementsLock = new Object();
			InvalidateNextSetupRequirements = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Register the start of the setup requirements.
		/// Block the execution of setup requirements until they exits them.
		/// </summary>
		public void EnterSetupRequirements()
		{
			s_Logger.TraceEntering("EnterSetupRequirements");
			// Blocks with no timeout; every call must be matched by ExitSetupRequirements, or
			// later callers wait forever.
			m_SetupRequirementsSemaphore.WaitOne();
			s_Logger.TraceExiting("EnterSetupRequirements");
		}

		/// <summary>
		/// Register the end of the setup requirements.
		/// </summary>
		public void ExitSetupRequirements()
		{
			s_Logger.TraceEntering("ExitSetupRequirements");
			m_SetupRequirementsSemaphore.Release();
			s_Logger.TraceExiting("ExitSetupRequirements");
		}

		/// <summary>
		/// Determines if machine that is currently being run the setup requirements.
		/// </summary>
		/// <returns><c>true</c> if machine that is currently being run the setup requirements; <c>false</c> otherwise.</returns>
		internal bool EnteredSetupRequirements()
		{
			bool acquired = false;
			try
			{
				// A zero timeout probes without waiting; if the probe wins, it gives the count
				// straight back, so the result is a snapshot that may change at once.
				acquired = m_SetupRequirementsSemaphore.WaitOne(TimeSpan.Zero);
			}
			finally
			{
				if (acquired)
				{
					m_SetupRequirementsSemaphore.Release();
				}
			}

			return !acquired;
		}

		/// <summary>
		/// Set that the next entering in the setup requirements will invalidate them, however no matter which machine do the setup requirements, no machine can enter them anymore.
		/// </summary>
		public void InvalidateSetupRequirements()
		{
			s_Logger.TraceEntering("InvalidateSetupRequirements");

			// If nobody holds setup, the stored date is reset right away to DateTime.MinValue;
			// otherwise the flag below makes the running setup's completion store MinValue.
			if (m_SetupRequirementsSemaphore.WaitOne(TimeSpan.Zero))
			{
				try
				{
					s_Logger.Trace("Setup Requirements lock acquired.");
					SetLastUpdate(DateTime.MinValue);
				}
				finally
				{
					m_SetupRequirementsSemaphore.Release();
					s_Logger.Trace("Setup Requirements lock released.");
				}
			}
			else
			{
				// The flag is raised under the same lock that SetLastUpdate uses, so the flag
				// cannot be lost between that method's read and its reset.
				lock (m_InvalidateSetupRequirementsLock)
				{
					s_Logger.Trace("Invalidate Setup Requirements lock acquired.");
					InvalidateNextSetupRequirements = true;
					s_Logger.Trace("Raised Invalidate Setup Requirements flag.");
				}
				s_Logger.Trace("Invalidate Setup Requirements lock released.");
			}

			s_Logger.TraceExiting("InvalidateSetupRequirements");
		}

		/// <summary>
		/// Set the last update to be now.
		/// </summary>
		public void SetupRequirementsCompleted()
		{
			SetLastUpdate(DateTime.UtcNow);
		}
		/// <summary>
		/// Dispose the instance.
		/// </summary>
		public void Dispose()
		{
			// The semaphore is created in the constructor and never cleared, so this check always
			// passes.
			if (m_SetupRequirementsSemaphore != null)
			{
				m_SetupRequirementsSemaphore.Dispose();
			}
		}
		#endregion

		#region Private Methods

		private void SetLastUpdate(DateTime p_LastUpdate)
		{
			s_Logger.TraceEntering("SetLastUpdate");
			lock (m_InvalidateSetupRequirementsLock)
			{
				s_Logger.Trace("SetLastUpdate lock acquired.");

				// While the flag is raised, a completion date is replaced by MinValue; for
				// example, a setup finishing at 10:00 after an invalidation stores MinValue, not
				// 10:00.
				DateTime effectiveDate = InvalidateNextSetupRequirements ? DateTime.MinValue : p_LastUpdate;

				s_Logger.Trace("Updating database properties. Last Update: {0}, Invalidate Next: {1}, Effective Last Update: {2}",
							   p_LastUpdate,
							   InvalidateNextSetupRequirements,
							   effectiveDate);
				m_DatabaseProperties.SetDateValue("lastSetupRequirements", effectiveDate);

				// The flag is cleared after any write, so one invalidation affects only the next
				// stored date.
				InvalidateNextSetupRequirements = false;
			}

			s_Logger.Trace("SetLastUpdate lock released.");
			s_Logger.TraceExiting("SetLastUpdate");
		}

		#endregion
	}
}
