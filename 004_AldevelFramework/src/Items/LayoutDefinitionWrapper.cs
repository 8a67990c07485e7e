/*
 * Wraps a Sitecore layout definition and also acts as the parser that creates such wrappers from
 * layout XML. Parse builds a new, independent wrapper, so a parameterless instance can serve as a
 * factory. Devices and GetDevice expose device definitions through DeviceDefinitionWrapper, and
 * ToXml serializes the wrapped definition.
 */
using Aldevel.Framework.CNL;
using Sitecore.Collections;
using Sitecore.Layouts;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.Framework.Items
{
	public class LayoutDefinitionWrapper : ILayoutDefinition, ILayoutDefinitionParser
	{
		private readonly LayoutDefinition m_LayoutDefinition;

		public IEnumerable<IDeviceDefinition> Devices
		{
			get;
			private set;
		}

		/// <summary>
		/// Create a <see cref="T:Aldevel.Framework.Items.LayoutDefinitionWrapper" /> Empty wrapper.
		/// </summary>
		public LayoutDefinitionWrapper()
		{
			this.m_LayoutDefinition = null;
			this.Devices = new List<IDeviceDefinition>();
		}

		/// <summary>
		/// Create a <see cref="T:Aldevel.Framework.Items.LayoutDefinitionWrapper" /> out of a specific Sitecore LayoutDefinition.
		/// </summary>
		/// <param name="p_LayoutDefinition">The Sitecore representation.</param>
		public LayoutDefinitionWrapper(LayoutDefinition p_LayoutDefinition)
		{
			Precondition.NotNull(p_LayoutDefinition, () => () => p_LayoutDefinition);
			this.m_LayoutDefinition = p_LayoutDefinition;
			// Deferred query: each enumeration walks the definition's device list again and
			// creates new wrapper objects, so wrappers from two enumerations are distinct
			// instances.
			this.Devices = from device in this.m_LayoutDefinition.Devices.Cast<DeviceDefinition>()
						   select new DeviceDefinitionWrapper(device);
		}

		public ILayoutDefinition Parse(string p_Xml)
		{
			Precondition.NotEmpty(p_Xml, () => () => p_Xml);
			return new LayoutDefinitionWrapper(LayoutDefinition.Parse(p_Xml));
		}

		public IDeviceDefinition GetDevice(string p_Id)
		{
			Precondition.NotEmpty(p_Id, () => () => p_Id);
			// Guards the parameterless-constructor case, where no definition is held.
			Precondition.NotNull(this.m_LayoutDefinition, () => () => this.m_LayoutDefinition);
			return new DeviceDefinitionWrapper(this.m_LayoutDefinition.GetDevice(p_Id));
		}

		public string ToXml()
		{
			return this.m_LayoutDefinition.ToXml();
		}
	}
}
