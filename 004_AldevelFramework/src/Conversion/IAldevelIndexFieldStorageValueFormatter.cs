/*
 * Converts values between .NET objects and their index storage form. Converters are added from
 * XmlNodes, and a settable separator serves multi-valued fields.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace Aldevel.Framework.Conversion
{
    public interface IAldevelIndexFieldStorageValueFormatter
    {
        string MultipleValueSeparator { get; set; }

        #region Methods

        void AddConverter(XmlNode p_XmlNode);

        /// <summary>
        /// Each successive overload adds a destination type and then a type descriptor context;
        /// ReadFromIndexStorage always needs the destination type.
        /// </summary>
        object FormatValueForIndexStorage(object p_Value);
        object FormatValueForIndexStorage(object p_Value, Type p_DestinationType);
        object FormatValueForIndexStorage(object p_Value, Type p_DestinationType, ITypeDescriptorContext p_DescriptorContext);
        object ReadFromIndexStorage(object p_IndexValue, Type p_DestinationType);
        object ReadFromIndexStorage(object p_IndexValue, Type p_DestinationType, ITypeDescriptorContext p_DescriptorContext);

        #endregion
    }
}
