/*
 * Acts as a Sitecore IndexFieldStorageValueFormatter while handing all conversion to an Aldevel
 * formatter implementation. The two building constructors create that implementation and give it
 * the inherited Converters value. They also give it an enumerable converter that points back at
 * this instance, so elements of collections are formatted through this same object. The third
 * constructor uses an injected implementation exactly as given. The Sitecore overrides take a
 * field name, which is wrapped in an IndexFieldConverterContext. The other overloads pass a
 * descriptor context through, or pass null.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Utils;

using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Converters;

namespace Aldevel.SearchProvider
{
  public class AldevelIndexFieldStorageValueFormatter : IndexFieldStorageValueFormatter, IAldevelIndexFieldStorageValueFormatter
  {
    /// <summary>
    /// Object that does every conversion; this class only adapts signatures around it.
    /// </summary>
    private readonly IAldevelIndexFieldStorageValueFormatter m_IndexFieldStorageValueFormatterBase;

    /// <summary>
    /// Reads and writes the wrapped formatter's value, so a change here is seen by the wrapped
    /// formatter too.
    /// </summary>
    public string MultipleValueSeparator
    {
      get { return m_IndexFieldStorageValueFormatterBase.MultipleValueSeparator; }
      set { m_IndexFieldStorageValueFormatterBase.MultipleValueSeparator = value; }
    }

    public AldevelIndexFieldStorageValueFormatter()
    {
      // The enumerable converter receives this instance, not the wrapped one, so collection
      // elements come back through this class's methods.
      m_IndexFieldStorageValueFormatterBase = new AldevelIndexFieldStorageValueFormatterBase()
      {
        Converters = Converters,
        EnumerableConverter = new IndexFieldEnumerableConverter(this)
      };
    }

    /// <summary>
    ///   Construct a new instance of <see cref="Aldevel.SearchProvider.AldevelIndexFieldStorageValueFormatter" />
    /// </summary>
    /// <param name="p_AldevelReflectionFactory">The <see cref="Aldevel.Framework.Utils.IAldevelReflectionFactory" /> dependency object. </param>
    public AldevelIndexFieldStorageValueFormatter(IAldevelReflectionFactory p_AldevelReflectionFactory)
    {
      // A null factory is rejected before the wrapped formatter is built with it.
      Precondition.NotNull(p_AldevelReflectionFactory, () => p_AldevelReflectionFactory);

      m_IndexFieldStorageValueFormatterBase = new AldevelIndexFieldStorageValueFormatterBase(p_AldevelReflectionFactory)
      {
        Converters = Converters,
        EnumerableConverter = new IndexFieldEnumerableConverter(this)
      };
    }

    /// <summary>
    ///   Construct a new instance of <see cref="Aldevel.SearchProvider.AldevelIndexFieldStorageValueFormatter" />.
    /// </summary>
    /// <param name="p_AldevelIndexFieldStorageValueFormatterBase">The dependency to use for the implementation.</param>
    public AldevelIndexFieldStorageValueFormatter(IAldevelIndexFieldStorageValueFormatter p_AldevelIndexFieldStorageValueFormatterBase)
    {
      Precondition.NotNull(p_AldevelIndexFieldStorageValueFormatterBase, () => p_AldevelIndexFieldStorageValueFormatterBase);
      // Neither Converters nor an enumerable converter is set here; the injected object must
      // already be configured.
      m_IndexFieldStorageValueFormatterBase = p_AldevelIndexFieldStorageValueFormatterBase;
    }

    /// <inheritdoc />
    public override void AddConverter(XmlNode p_ConfigNode)
    {
      // Converters declared in configuration are registered on the wrapped formatter, not through
      // the inherited implementation.
      m_IndexFieldStorageValueFormatterBase.AddConverter(p_ConfigNode);
    }

    public override object FormatValueForIndexStorage(object p_Value, string p_FieldName)
    {
      // The field name travels to the converters only through this context object.
      var context = new IndexFieldConverterContext(p_FieldName);
      // Null destination type: the wrapped formatter receives no target type on this path.
      return m_IndexFieldStorageValueFormatterBase.FormatValueForIndexStorage(p_Value, null, context);
    }

    /// <inheritdoc />
    public object FormatValueForIndexStorage(object p_Value)
    {
      return m_IndexFieldStorageValueFormatterBase.FormatValueForIndexStorage(p_Value);
    }

    /// <inheritdoc />
    public object FormatValueForIndexStorage(object p_Value, Type p_DestinationType)
    {
      // No descriptor context is passed, so converters get no field name on this path.
      return m_IndexFieldStorageValueFormatterBase.FormatValueForIndexStorage(p_Value, p_DestinationType, null);
    }

    /// <inheritdoc />
    public object ReadFromIndexStorage(object p_IndexValue, Type p_DestinationType)
    {
      return m_IndexFieldStorageValueFormatterBase.ReadFromIndexStorage(p_IndexValue, p_DestinationType, null);
    }

    public override object ReadFromIndexStorage(object p_IndexValue, string p_FieldName, Type p_DestinationType)
    {
      // Wrapping the field name keeps reads symmetric with FormatValueForIndexStorage(object,
      // string).
      var context = new IndexFieldConverterContext(p_FieldName);
      return m_IndexFieldStorageValueFormatterBase.ReadFromIndexStorage(p_IndexValue, p_DestinationType, context);
    }

    /// <inheritdoc />
    public object FormatValueForIndexStorage(object p_Value, Type p_DestinationType, ITypeDescriptorContext p_DescriptorContext)
    {
      return m_IndexFieldStorageValueFormatterBase.FormatValueForIndexStorage(p_Value, p_DestinationType, p_DescriptorContext);
    }

    /// <inheritdoc />
    public object ReadFromIndexStorage(object p_IndexValue, Type p_DestinationType, ITypeDescriptorContext p_DescriptorContext)
    {
      return m_IndexFieldStorageValueFormatterBase.ReadFromIndexStorage(p_IndexValue, p_DestinationType, p_DescriptorContext);
    }
  }
}
