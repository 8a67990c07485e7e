using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Fields
{
	/// <summary>
	/// Represents the mappings configuration
	/// </summary>
	/// <seealso cref="AbstractCloudObject" />
	public class MappingsConfig : AbstractCloudObject
	{
		#region Constants
		/// <summary>
		/// The name of the common property
		/// </summary>
		private const string COMMON_PROPERTY_NAME = "common";

		/// <summary>
		/// The name of the type property
		/// </summary>
		private const string TYPE_PROPERTY_NAME = "type";
		#endregion Constants

		#region Properties

		/// <summary>
		/// Gets or sets the common configuration.
		/// </summary>
		/// <value>
		/// The common configuration.
		/// </value>
		public IEnumerable<MappingConfig> Common
		{
			// Missing common or type entries read as empty sequences, never null.
			get { return GetProperty<IEnumerable<MappingConfig>>(COMMON_PROPERTY_NAME, Enumerable.Empty<MappingConfig>()); }
			set { SetProperty(COMMON_PROPERTY_NAME, value); }
		}

		/// <summary>
		/// Gets or sets the type configuration.
		/// </summary>
		/// <value>
		/// The type configuration.
		/// </value>
		public IEnumerable<MappingConfig> Type
		{
			// The property name Type holds a list of MappingConfig, each with its own Type string.
			get { return GetProperty<IEnumerable<MappingConfig>>(TYPE_PROPERTY_NAME, Enumerable.Empty<MappingConfig>()); }
			set { SetProperty(TYPE_PROPERTY_NAME, value); }
		}
		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MappingsConfig" /> class.
		/// </summary>
		public MappingsConfig()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MappingsConfig" /> class.
		/// </summary>
		/// <param name="p_Dictionary">The dictionary.</param>
		public MappingsConfig(Dictionary<string, object> p_Dictionary)
			: base(p_Dictionary)
		{
		}

		#endregion Constructors
	}
}
