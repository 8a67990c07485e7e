namespace Aldevel.AbstractLayer.Communication.Index
{
	#region Using Directives

	using System;

	using Aldevel.Framework.Fields;

	using Sitecore.Data;
	using Sitecore.Data.Items;

	#endregion

	/// <summary>
	/// Rebuild context of a source on a search index.
	/// </summary>
	public class RebuildContext
	{
		/// <summary>
		/// Gets or sets the field name translator.
		/// </summary>
		/// <value>The field name translator.</value>
		public IFieldNameTranslator FieldNameTranslator { get; set; }

		/// <summary>
		/// Gets or sets the name of the index.
		/// </summary>
		/// <value>The name of the index.</value>
		public string IndexName { get; set; }

		/// <summary>
		/// Gets or sets the last rebuild date.
		/// </summary>
		/// <value>The last rebuild date.</value>
		public DateTime LastRebuildDate { get; set; }

		/// <summary>
		/// Gets or sets the name of the source.
		/// </summary>
		/// <value>The name of the source.</value>
		public string SourceName { get; set; }
	}
}
