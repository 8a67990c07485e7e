/*
 * Logging contract that exposes the target log file and offers informational writes and error
 * writes that carry an exception.
 */
using Aldevel.Framework.Files;
using System;

namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage.Logs
{
	public interface IDiagnosticPackageLogger
	{
		#region properties

		IFileInfo LogFileInfo { get; }

		#endregion

		#region Methods

		void Log(string p_Message);

		void Error(string p_Message, Exception p_Exception);

		#endregion
	}
}
