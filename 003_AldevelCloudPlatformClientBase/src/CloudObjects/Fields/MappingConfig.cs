using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Fields
{
	/// <summary>
	/// Represents a mapping configuration
	/// </summary>
	/// <seealso cref="AbstractCloudObject" />
	public class MappingConfig : AbstractCloudObject
	{
		#region Constants
		/// <summary>
		/// The name of the id property
		/// </summary>
		private const string ID_PROPERTY_NAME = "id";

		/// <summary>
		/// The name of the rules property
		/// </summary>
		private const string RULES_PROPERTY_NAME = "rules";

		/// <summary>
		/// The name of the type property
		/// </summary>
		private const string TYPE_PROPERTY_NAME = "type";
		#endregion Constants

		#region Properties

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>
		/// The id.
		/// </value>
		public string Id
		{
			// A missing id reads as an empty string.
			get { return GetProperty<string>(ID_PROPERTY_NAME, ""); }
			set { SetProperty(ID_PROPERTY_NAME, value); }
		}

		/// <summary>
		/// Gets or sets the rules.
		/// </summary>
		/// <value>
		/// The rules.
		/// </value>
		public IEnumerable<MappingRuleConfig> Rules
		{
			// A missing rules entry reads as an empty sequence, so callers can enumerate without
			// checking for null.
			get { return GetProperty<IEnumerable<MappingRuleConfig>>(RULES_PROPERTY_NAME, Enumerable.Empty<MappingRuleConfig>()); }
			set { SetProperty(RULES_PROPERTY_NAME, value); }
		}

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>
		/// The type.
		/// </value>
		public string Type
		{
			// Type is a string entry here, unlike MappingsConfig.Type, which is a list of
			// configurations.
			get { return GetProperty<string>(TYPE_PROPERTY_NAME, ""); }
			set { SetProperty(TYPE_PROPERTY_NAME, value); }
		}
		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MappingConfig" /> class.
		/// </summary>
		public MappingConfig()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MappingConfig" /> class.
		/// </summary>
		/// <param name="p_Dictionary">The dictionary.</param>
		public MappingConfig(Dictionary<string, object> p_Dictionary)
			: base(p_Dictionary)
		{
		}

		#endregion Constructors
	}
}
