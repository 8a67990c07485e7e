using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Fields
{
	/// <summary>
	/// Represents a mapping rule configuration
	/// </summary>
	/// <seealso cref="AbstractCloudObject" />
	public class MappingRuleConfig : AbstractCloudObject
	{
		#region Constants

		/// <summary>
		/// The name of the content property
		/// </summary>
		private const string CONTENT_PROPERTY_NAME = "content";

		/// <summary>
		/// The name of the field property
		/// </summary>
		private const string FIELD_PROPERTY_NAME = "field";

		/// <summary>
		/// The name of the id property
		/// </summary>
		private const string ID_PROPERTY_NAME = "id";
		#endregion Constants

		#region Properties

		/// <summary>
		/// Gets or sets the content.
		/// </summary>
		/// <value>
		/// The content.
		/// </value>
		public IEnumerable<string> Content
		{
			get { return GetProperty<IEnumerable<string>>(CONTENT_PROPERTY_NAME, Enumerable.Empty<string>()); }
			set { SetProperty(CONTENT_PROPERTY_NAME, value); }
		}

		/// <summary>
		/// Gets or sets the field.
		/// </summary>
		/// <value>
		/// The field.
		/// </value>
		public string Field
		{
			get { return GetProperty<string>(FIELD_PROPERTY_NAME, ""); }
			set { SetProperty(FIELD_PROPERTY_NAME, value); }
		}

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>
		/// The id.
		/// </value>
		public string Id
		{
			get { return GetProperty<string>(ID_PROPERTY_NAME, ""); }
			set { SetProperty(ID_PROPERTY_NAME, value); }
		}
		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MappingRuleConfig" /> class.
		/// </summary>
		public MappingRuleConfig()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MappingRuleConfig" /> class.
		/// </summary>
		/// <param name="p_Dictionary">The p_ dictionary.</param>
		public MappingRuleConfig(Dictionary<string, object> p_Dictionary)
			: base(p_Dictionary)
		{
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Merge the specified other content to the current content
		/// </summary>
		/// <param name="p_OtherContent">Content to add to the current content</param>
		/// <returns>True if the current content has been updated, false otherwise</returns>
		public bool MergeContent(IEnumerable<string> p_OtherContent)
		{
			// Null is rejected, but an empty sequence is allowed and leaves the content as it was.
			Precondition.NotNull(p_OtherContent, () => p_OtherContent);
			int originalCount = Content.Count();
			// Union drops duplicates, including ones already in the content. For example,
			// {"a","a"} merged with {"b"} gives {"a","b"}: the count stays 2, so the method
			// returns false. The result is a lazy query built over the earlier value.
			Content = Content.Union(p_OtherContent);
			// Only a change in count is reported; in the example above, an entry was added yet
			// false is returned.
			return !(originalCount == Content.Count());
		}

		#endregion Methods
	}
}
