namespace Aldevel.AbstractLayer.Exceptions
{
	#region Using Directives


	using Aldevel.Framework.Exceptions;

	#endregion

	/// <summary>
	/// This exception occurs when a user identity is expected but missing.
	/// </summary>
	public class MissingUserIdentityException : AldevelSearchProviderException
	{
		/// <summary>
		/// MissingUserIdentityException class constructor. 
		/// </summary>
		/// <param name="p_Message">Message describing the exception</param>
		public MissingUserIdentityException(string p_Message)
			: base(p_Message)
		{
		}
	}
}
