namespace Aldevel.AbstractLayer.Exceptions
{
	#region Using Directives


	using Aldevel.Framework.Exceptions;

	#endregion

	/// <summary>
	/// This exception occurs when a search index configuration is expected but missing.
	/// </summary>
	public class MissingSearchIndexConfigurationException : AldevelSearchProviderException
	{
		/// <summary>
		/// MissingSearchIndexConfigurationException class constructor. 
		/// </summary>
		/// <param name="p_Message">Message describing the exception</param>
		public MissingSearchIndexConfigurationException(string p_Message)
			: base(p_Message)
		{
		}
	}
}
