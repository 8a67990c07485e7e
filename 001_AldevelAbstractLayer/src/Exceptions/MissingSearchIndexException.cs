namespace Aldevel.AbstractLayer.Exceptions
{
	#region Using Directives

	using Aldevel.Framework.Exceptions;

	#endregion

	/// <summary>
	/// This exception occurs when a search index is expected but missing.
	/// </summary>
	public class MissingSearchIndexException : AldevelSearchProviderException
	{
		/// <summary>
		/// MissingSearchIndexException class constructor. 
		/// </summary>
		/// <param name="p_Message">Message describing the exception</param>
		public MissingSearchIndexException(string p_Message)
			: base(p_Message)
		{
		}
	}
}
