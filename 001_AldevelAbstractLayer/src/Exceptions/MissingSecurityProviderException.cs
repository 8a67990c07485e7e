namespace Aldevel.AbstractLayer.Exceptions
{
	#region Using Directives

	using Aldevel.Framework.Exceptions;

	#endregion

	/// <summary>
	/// This exception occurs when a security provider is expected but missing.
	/// </summary>
	public class MissingSecurityProviderException : AldevelSearchProviderException
	{
		/// <summary>
		/// MissingSecurityProviderException class constructor.
		/// </summary>
		/// <param name="p_Message">Message describing the exception</param>
		public MissingSecurityProviderException(string p_Message)
			: base(p_Message)
		{
		}
	}
}
