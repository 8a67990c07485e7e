namespace Aldevel.SearchProvider.ComputedFields
{
	using System.Reflection;
	using System.Xml;
	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Items;
	using Aldevel.Framework.Log;
	using Aldevel.SearchProvider.Utils;

	using Sitecore.ContentSearch;
	using Sitecore.Data.Fields;

	/// <summary>
	/// Class to be used as a computed field as part of an index.  The class calculates a value for a field based
	/// on the specified image field's Alt property.
	/// </summary>
	public class ImageAltComputedField : ConfigurableComputedField
	{
		#region Fields
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region Constructor
		/// <summary>
		///	Initializes a new instance of the <see cref="ImageAltComputedField"/> class.
		///	</summary>
		///	<param name="p_Configuration">The configuration.</param>
		public ImageAltComputedField(XmlNode p_Configuration) : base(p_Configuration)
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Used by Lucene when the field is added to the index.
		/// </summary>
		/// <returns>
		/// The value to store in the Lucene field.
		/// </returns>
		public override object ComputeFieldValue(IIndexable p_Indexable)
		{
			s_Logger.TraceEntering("ComputeFieldValue");
			Precondition.NotNull(p_Indexable, () => p_Indexable);
			var item = new ItemWrapper(new IndexableWrapper(p_Indexable));
			s_Logger.Debug(item.Uri.DataUri);

			s_Logger.TraceExiting("ComputeFieldValue");

			return this.ComputeFieldValue(item);
		}

		/// <summary>
		/// Used by Lucene when the field is added to the index.
		/// </summary>
		/// <returns>
		/// The value to store in the Lucene field.
		/// </returns>
		public object ComputeFieldValue(IItem p_Item)
		{
			s_Logger.TraceEntering("ComputeFieldValue");
			Precondition.NotNull(p_Item, () => p_Item);
			
			string value = null;

			var sourceField = this.GetAttributeValue("sourceField");
			if (!string.IsNullOrEmpty(sourceField))
			{
				// Only fields of type SitecoreItemDataField are read; any other field type, or a
				// missing field, gives null.
				var field = p_Item.GetField(sourceField) as SitecoreItemDataField;
				if (field != null)
				{
					var imageField = new ImageField(field.Field);
					// An empty alt text is returned as null, so the index field is left out rather
					// than stored empty.
					if (!string.IsNullOrEmpty(imageField.Alt))
					{
						value = imageField.Alt;
					}
				}
			}

			s_Logger.Debug("Value: " + value);
			s_Logger.TraceExiting("ComputeFieldValue");

			return value;
		}
		#endregion
	}
}
