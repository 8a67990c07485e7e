namespace Aldevel.Framework.Exceptions
{
	/// <summary>
	/// Exception that can arise in the context of the LINQ to Aldevel IndexService search provider.
	/// </summary>
	public class LinqToAldevelIndexException : AldevelSearchProviderException
	{
		private const string BASE_MESSAGE = "ALDEVEL_LINQ_TO_ALDEVEL_INDEX_EXCEPTION";

		/// <summary>
		/// The message becomes the base marker, then " : ", then the caller's text.
		/// </summary>
		public LinqToAldevelIndexException(string p_Message) : base(BASE_MESSAGE + " : " + p_Message)
		{ }
	}
}
