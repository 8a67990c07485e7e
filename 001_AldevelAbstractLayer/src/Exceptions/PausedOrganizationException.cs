namespace Aldevel.AbstractLayer.Exceptions
{
	#region Using Directives

	using System;

	using Aldevel.Framework.Exceptions;

	#endregion

	/// <summary>
	/// This exception occurs when the organization is paused.
	/// </summary>
	public class PausedOrganizationException : AldevelSearchProviderException
	{
		/// <summary>
		/// PausedOrganizationException class constructor.
		/// </summary>
		/// <param name="p_Message">Message describing the exception</param>
		public PausedOrganizationException(string p_Message)
			: base(p_Message)
		{
		}

		/// <summary>
		/// PausedOrganizationException class constructor.
		/// </summary>
		/// <param name="p_Message">Message describing the exception.</param>
		/// <param name="p_InnerException">The inner exception.</param>
		public PausedOrganizationException(string p_Message, Exception p_InnerException)
			: base(p_Message, p_InnerException)
		{
		}
	}
}
