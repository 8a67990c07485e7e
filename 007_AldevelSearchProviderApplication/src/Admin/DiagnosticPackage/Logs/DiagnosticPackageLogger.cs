/*
 * Writes timestamped INFO and ERROR lines to a file through IFileInfo. It opens and disposes a
 * stream for every message, so no handle stays open between calls. The constructor writes a start
 * line at once, so the file is touched as soon as the logger exists.
 */
using System;
using System.IO;
using Aldevel.Framework.Files;

namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage.Logs
{
	public class DiagnosticPackageLogger : IDiagnosticPackageLogger
	{
		#region Constants
		
		/// <summary>
		/// Time of day with milliseconds only, so lines carry no date.
		/// </summary>
		private const string LOG_DATE_FORMAT = "HH:mm:ss.fff";

		#endregion

		#region Constructors

		public DiagnosticPackageLogger(IFileInfo p_LogFileInfo)
		{
			LogFileInfo = p_LogFileInfo;
			Log("DiagnosticLogger started");
		}

		#endregion

		#region properties implementation

		public IFileInfo LogFileInfo { get; private set; }

		#endregion

		#region Methods implementation

		public void Log(string p_Message)
		{
			Write("INFO", p_Message);
		}

		public void Error(string p_Message, Exception p_Exception)
		{
			// The exception is joined by string concatenation, which uses its ToString; a null
			// exception adds nothing after the separator.
			Write("ERROR", p_Message + " : " + p_Exception);
		}

		private void Write(string p_Level, string p_Message)
		{
			string dateTimeString = DateTime.Now.ToString(LOG_DATE_FORMAT);
			// For example, this produces a line like "14:03:07.125 (INFO): DiagnosticLogger
			// started".
			string composedMessage = $"{dateTimeString} ({p_Level}): {p_Message}";

			using (Stream stream = LogFileInfo.OpenWrite())
			using (var streamWriter = new StreamWriter(stream))
			{
				streamWriter.WriteLine(composedMessage);
			}
		}

		#endregion
	}
}
