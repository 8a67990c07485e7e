namespace Aldevel.SearchProvider.LinqBase.QueryUtilities
{
	/// <summary>
	/// Contains all the different Query types supported by Lucene
	/// </summary>
	public enum QueryType
	{
		/// <summary>
		/// Traditional equal query.
		/// </summary>
		Equal,

		/// <summary>
		/// A strict/exact match between.
		/// </summary>
		ExactMatch,

		/// <summary>
		/// Field does not equal value
		/// </summary>
		NotEquals,

		/// <summary>
		/// Field contains value pattern
		/// </summary>
		Contains,

		/// <summary>
		/// Field starts with value pattern
		/// </summary>
		StartsWith,

		/// <summary>
		/// Field ends with value pattern
		/// </summary>
		EndsWith,

		/// <summary>
		/// Less than value query
		/// </summary>
		LessThan,

		/// <summary>
		/// Less than or equal value query
		/// </summary>
		LessThanOrEqual,

		/// <summary>
		/// Greater than value query
		/// </summary>
		GreaterThan,

		/// <summary>
		/// Greater than or equal value query
		/// </summary>
		GreaterThanOrEqual,

		/// <summary>
		/// All documents not containing a specific field.
		/// </summary>
		EmptyFieldValue,

		/// <summary>
		/// All documents with a specific field.
		/// </summary>
		EmptyField,

		/// <summary>
		/// Range query
		/// </summary>
		Range,

		/// <summary>
		/// Approximate search query
		/// </summary>
		FuzzyMatch,

		/// <summary>
		/// Regular Expression query
		/// </summary>
		RegexMatch,

		/// <summary>
		/// Wild card query
		/// </summary>
		WildCardMatch,

      /// <summary>
      /// Phonetic search
      /// </summary>
      PhoneticMatch
	}
}
