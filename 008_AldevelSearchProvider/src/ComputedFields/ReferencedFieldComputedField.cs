namespace Aldevel.SearchProvider.ComputedFields
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Xml;
	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Databases;
	using Aldevel.Framework.Items;
	using Aldevel.Framework.Log;
	using Aldevel.Framework.Utils;

	using Sitecore.ContentSearch;
	using Sitecore.Data.Items;
	using Sitecore.Globalization;

	/// <summary>
	/// Class to be used as a computed field as part of an index. The class calculates a value for a field based
	/// on a value of a referenced field.
	/// </summary>
	public class ReferencedFieldComputedField : ConfigurableComputedField
	{
		/// <summary>
		/// The name of the field on the referenced item.
		/// </summary>
		public string ReferencedFieldName
		{
			get
			{
				return this.GetAttributeValue("referencedFieldName");
			}
		}

		/// <summary>
		/// The name of the field from which to get the referenced item, this field can not be a calculated field.
		/// </summary>
		/// <value>The name of the field.</value>
		public string SourceField
		{
			get
			{
				return this.GetAttributeValue("sourceField");
			}
		}

		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferencedFieldComputedField"/> class.
		///	</summary>
		///	<param name="p_Configuration">The configuration.</param>
		public ReferencedFieldComputedField(XmlNode p_Configuration) : base(p_Configuration)
		{
		}

		/// <summary>
		/// Used by Lucene when the field is added to the index.
		/// </summary>
		/// <returns>The value to store in the Lucene field.</returns>
		public override object ComputeFieldValue(IIndexable p_Indexable)
		{
			Precondition.NotNull(p_Indexable, () => p_Indexable);
			return this.ComputeFieldValue(new ItemWrapper(new IndexableWrapper(p_Indexable)));
		}

		/// <summary>
		/// Computes field value for an IItem.
		/// </summary>
		/// <param name="p_Item">The item.</param>
		/// <returns>The calculated value.</returns>
		public object ComputeFieldValue(IItem p_Item)
		{
			Precondition.NotNull(p_Item, () => p_Item);
			// Both attributes are read from the configuration node, so a configuration missing
			// either fails on every item that is computed, not once at construction.
			Precondition.NotEmpty(this.SourceField, "You must define the \"SourceField\" property to use the \"ReferencedFieldComputedField\" class.");
			Precondition.NotEmpty(this.ReferencedFieldName, "You must define the \"ReferencedFieldName\" property to use the \"ReferencedFieldComputedField\" class.");

			s_Logger.TraceEntering("ComputeFieldValue");
			s_Logger.Debug(p_Item.Uri.ToString());

			object result = null;
			// The source field holds pipe-separated item IDs; empty segments are dropped, so
			// "{A}||{B}|" yields two IDs. An ID that does not resolve yields a null value here,
			// which the parsing step drops.
			IList<string> allReferencedItemValues =
					GetReferencedItemsIds(p_Item).Select(id => this.GetItemValue(id, p_Item.Database, p_Item.Language)).ToList();

			if (allReferencedItemValues.Any())
			{
				IList<object> parsedValues = this.ParseAccordingToReturnType(allReferencedItemValues).ToList();

				// Returns null rather than an empty list, so the index field is left out when no
				// value parses.
				result = parsedValues.Any() ? parsedValues : null;
			}

			s_Logger.Debug("Value: " + (result != null ? result.ToString() : null));
			s_Logger.TraceExiting("ComputeFieldValue");

			return result;
		}

		private IEnumerable<object> ParseAccordingToReturnType(IEnumerable<string> p_AllReferencedItemValues)
		{
			// ReturnType is matched ignoring case. "Integer", "Number", "date" and "datetime"
			// parse values and drop those that fail; any other value, even none, keeps the raw
			// non-empty strings.
			if (this.ReturnType.EqualsIgnoreCase("Integer"))
			{
				return p_AllReferencedItemValues.Select(ParseIntegerValue).Where(value => value.HasValue).Cast<object>();
			}
			if (this.ReturnType.EqualsIgnoreCase("Number"))
			{
				// double.TryParse uses the current culture, so "1,5" may parse differently
				// depending on the server's culture.
				return p_AllReferencedItemValues.Select(ParseDoubleValue).Where(value => value.HasValue).Cast<object>();
			}
			if (this.ReturnType.EqualsIgnoreCase("date") || this.ReturnType.EqualsIgnoreCase("datetime"))
			{
				return p_AllReferencedItemValues.Select(this.ParseDateTimeValue).Where(value => value.HasValue).Cast<object>();
			}

			return p_AllReferencedItemValues.Where(value => !string.IsNullOrEmpty(value));
		}

		private static int? ParseIntegerValue(string p_Value)
		{
			int value;
			if (!int.TryParse(p_Value, out value))
			{
				return null;
			}

			return value;
		}

		private static double? ParseDoubleValue(string p_Value)
		{
			double value;
			if (!double.TryParse(p_Value, out value))
			{
				return null;
			}

			return value;
		}

		private DateTime? ParseDateTimeValue(string p_Value)
		{
			DateTime value = Sitecore.DateUtil.IsoDateToDateTime(p_Value);
			// The ISO date parser yields DateTime.MinValue for input it cannot read, so that value
			// stands for a failed parse.
			if (value == DateTime.MinValue)
			{
				return null;
			}

			return value;
		}

		private string GetItemValue(string p_Id, IDatabaseWrapper p_Database, Language p_SourceItemLanguage)
		{
			string value = null;
			IItem referencedItem = ResolveReferencedItem(p_Id, p_Database, p_SourceItemLanguage);
			if (referencedItem != null)
			{
				value = referencedItem.GetFieldValue(this.ReferencedFieldName);
			}

			return value;
		}

		private IItem ResolveReferencedItem(string p_Id, IDatabaseWrapper p_Database, Language p_SourceItemLanguage)
		{
			IItem referencedItem = p_Database.GetItem(p_Id, p_SourceItemLanguage);
			// Falls back to the item in the database's default language when the source item's
			// language has no version, so the referenced value can come from another language.
			if (referencedItem == null || !referencedItem.Versions.HasVersion())
			{
				referencedItem = p_Database.GetItem(p_Id);
			}
			return referencedItem;
		}

		private IEnumerable<string> GetReferencedItemsIds(IItem p_Item)
		{
			IEnumerable<string> referedItems = new List<string>();

			string sourceItemValue = p_Item.GetFieldValue(this.SourceField);
			if (!string.IsNullOrEmpty(sourceItemValue))
			{
				referedItems = sourceItemValue.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
			}

			return referedItems;
		}
	}
}
