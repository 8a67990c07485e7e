namespace Aldevel.SearchProvider.ComputedFields
{
	using System;
	using System.Linq.Expressions;
	using System.Xml;

	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Databases;
	using Aldevel.SearchProvider.Utils;
	using Sitecore.ContentSearch;
	using Sitecore.ContentSearch.ComputedFields;
	using Aldevel.Framework.Utils;

	/// <summary>
	/// Class to be computed field as part of an index. Defines structure that will
	/// be shared by all type of computed fields. Provides basic implementation for custom computed fields.
	///
	/// All customer computed field classes should inherit this class.
	/// </summary>
	/// 
	/// <example>
	/// <code>
	/// 
	///	using Aldevel.SearchProvider.ComputedFields;
	///	using Sitecore.ContentSearch;
	///	using System;
	///	using System.Xml;
	/// 
	///	public class TestComputeField : ConfigurableComputedField
	///	{
	///		#region Constructor
	///     /// <summary>
	///		/// Initializes a new instance of the <see cref="TestComputeField"/> class.	
	///		/// </summary>
	///		public TestComputeField(XmlNode p_Configuration) 
	///			: base(p_Configuration)
	///		{
	///		}
	///		#endregion
	///	
	///		#region Methods
	///
	///		public override object ComputeFieldValue(IIndexable p_Indexable)
	///		{
	///
	///			return null;
	///		}
	///		#endregion
	///	}
	///</code>
	///</example>
	public abstract class ConfigurableComputedField : IComputedIndexField
	{
		/// <summary>
		/// Provides a wrapper around Sitecore <see cref="Sitecore.Configuration.Factory"/> methods.
		/// </summary>
		protected readonly ISitecoreFactory SitecoreFactory;

		/// <summary>
		/// The computed field configuration.
		/// </summary>
		private XmlNode m_Configuration;

		/// <summary>
		/// The return type to use when parsing the values.
		/// </summary>
		private string m_ReturnType;

		/// <summary>
		/// This is the name of the field from the <see cref="IProviderDocument.ProviderDocumentId"/>.
		/// </summary>
		/// <value>The name of the field.</value>
		public string FieldName { get; set; }

		/// <summary>
		/// This is an attribute in the configuration that gets passed back
		/// to the constructors.
		/// </summary>
		public string ReturnType
		{
			get
			{
				if (string.IsNullOrEmpty(m_ReturnType))
				{
					// The attribute is read lazily and read again for as long as the cached value
					// is null or empty, so a missing attribute is looked up on every call.
					m_ReturnType = this.GetAttributeValue("returnType");
				}

				return m_ReturnType;
			}
			set
			{
				m_ReturnType = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurableComputedField"/> class.
		/// </summary>
		/// <param name="p_Configuration">The configuration.</param>
		protected ConfigurableComputedField(XmlNode p_Configuration) : this(p_Configuration, new SitecoreFactoryWrapper())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurableComputedField"/> class.
		/// </summary>
		/// <param name="p_SitecoreFactory">The Sitecore factory.</param>
		protected ConfigurableComputedField(ISitecoreFactory p_SitecoreFactory)
		{
			Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
			SitecoreFactory = p_SitecoreFactory;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurableComputedField"/> class.
		/// </summary>
		/// <param name="p_Configuration">The field configuration in the config file.</param>
		/// <param name="p_SitecoreFactory">Sitecore factory used to retrieve the default configuration
		/// from the config file.</param>
		/// <exception cref="ArgumentNullException">
		/// If any function parameter is <c>null</c>.
		/// </exception>
		internal ConfigurableComputedField(XmlNode p_Configuration, ISitecoreFactory p_SitecoreFactory)
		{
			Precondition.NotNull(p_Configuration, () => p_Configuration);
			Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
			m_Configuration = p_Configuration;
			SitecoreFactory = p_SitecoreFactory;
		}

		/// <summary>
		/// Gets the value for the required attribute.
		/// </summary>
		/// <param name="p_AttributeName">Name of the attribute.</param>
		/// <returns>Value for the attribute, or empty string if it does not exist.</returns>
		protected string GetAttributeValue(string p_AttributeName)
		{
			Precondition.NotEmpty(p_AttributeName, () => p_AttributeName);
			// Returns an empty string when the attribute is absent, so callers test with
			// string.IsNullOrEmpty.
			return XmlUtilities.GetXmlAttribute(p_AttributeName, this.EnsureFieldConfiguration());
		}

		/// <summary>
		/// Ensures that the field has its configuration.
		/// </summary>
		/// <returns>The <see cref="XmlNode"/> containing the configuration.</returns>
		private XmlNode EnsureFieldConfiguration()
		{
			// When no configuration node was given, the node is looked up once FieldName is set by
			// matching fieldName in the default index configuration, ignoring case. The first
			// match wins and is cached; with no match, null is returned and the lookup runs again
			// on the next call.
			if (m_Configuration == null && !string.IsNullOrEmpty(FieldName))
			{
				// Throws if the configuration path has no matching node, because ChildNodes is
				// read from its result without a null check.
				foreach (XmlNode node in
						SitecoreFactory.GetConfigNode("aldevel/defaultIndexConfiguration//node()[@hint='raw:AddComputedIndexField']").ChildNodes)
				{
					string currentNodeFieldName = XmlUtilities.GetXmlAttribute("fieldName", node);
					if (!string.IsNullOrEmpty(currentNodeFieldName) && currentNodeFieldName.EqualsIgnoreCase(FieldName))
					{
						m_Configuration = node;
						break;
					}
				}
			}

			return m_Configuration;
		}

		/// <summary>
		/// The main compute method.
		/// </summary>
		public abstract object ComputeFieldValue(IIndexable p_Indexable);
	}
}
