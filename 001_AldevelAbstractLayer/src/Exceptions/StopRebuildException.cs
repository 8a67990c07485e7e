namespace Aldevel.AbstractLayer.Exceptions
{
	#region Using Directives

	using System;

	using Aldevel.Framework.Exceptions;

	#endregion

	/// <summary>
	/// Deprecated use PausedOrganizationException instead
	/// </summary>
	[Obsolete("Use \"PausedOrganizationException\" instead.")]
	public class StopRebuildException : AldevelSearchProviderException
	{
		/// <summary>
		/// StopRebuildException class constructor. 
		/// </summary>
		/// <param name="p_Message">Message describing the exception</param>
		public StopRebuildException(string p_Message)
			: base(p_Message)
		{
		}

		/// <summary>
		/// StopRebuildException class constructor.
		/// </summary>
		/// <param name="p_Message">Message describing the exception.</param>
		/// <param name="p_InnerException">The inner exception.</param>
		public StopRebuildException(string p_Message, Exception p_InnerException)
			: base(p_Message, p_InnerException)
		{
		}
	}
}
