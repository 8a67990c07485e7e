namespace Aldevel.AbstractLayer.Exceptions
{
	#region Using Directives

	using Aldevel.Framework.Exceptions;

	#endregion

	/// <summary>
	/// This exception occurs when a crawler is expected but missing.
	/// </summary>
	public class MissingCrawlerException : AldevelSearchProviderException
	{
		/// <summary>
		/// MissingCrawlerException class constructor.
		/// </summary>
		/// <param name="p_Message">Message describing the exception</param>
		public MissingCrawlerException(string p_Message)
			: base(p_Message)
		{
		}
	}
}
