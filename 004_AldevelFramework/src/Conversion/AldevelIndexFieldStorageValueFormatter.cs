using System.ComponentModel;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch.Converters;

namespace Aldevel.Framework.Conversion
{
  /// <summary>
  /// This class returns a converter based on the type of value.
  /// It also takes care of returning a converter for values of an IEnumerable Type.
  /// </summary>
  public class AldevelIndexFieldStorageValueFormatter : IndexFieldStorageValueFormatter, IAldevelIndexFieldStorageValueFormatter
  {
    /// <summary>
    /// All calls are delegated to this inner formatter; the class adds no conversion logic of its
    /// own.
    /// </summary>
    private readonly IAldevelIndexFieldStorageValueFormatter m_IndexFieldStorageValueFormatterBase;

    public string MultipleValueSeparator
    {
      get { return m_IndexFieldStorageValueFormatterBase.MultipleValueSeparator; }
      set { m_IndexFieldStorageValueFormatterBase.MultipleValueSeparator = value; }
    }

    public AldevelIndexFieldStorageValueFormatter()
    {
      // Converters is passed in from the Sitecore base class, so converters registered through
      // either object land in the same collection.
      m_IndexFieldStorageValueFormatterBase = new AldevelIndexFieldStorageValueFormatterBase
      {
        Converters = Converters,
        EnumerableConverter = new IndexFieldEnumerableConverter(this)
      };
    }

    public AldevelIndexFieldStorageValueFormatter(IAldevelReflectionFactory p_AldevelReflectionFactory)
    {
      Precondition.NotNull(p_AldevelReflectionFactory, () => p_AldevelReflectionFactory);

      m_IndexFieldStorageValueFormatterBase = new AldevelIndexFieldStorageValueFormatterBase(p_AldevelReflectionFactory)
      {
        Converters = Converters,
        EnumerableConverter = new IndexFieldEnumerableConverter(this)
      };
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="AldevelIndexFieldStorageValueFormatter" /> class.
    /// </summary>
    /// <param name="p_AldevelIndexFieldStorageValueFormatterBase">An instance of the basic value formatter this contains</param>
    public AldevelIndexFieldStorageValueFormatter(IAldevelIndexFieldStorageValueFormatter p_AldevelIndexFieldStorageValueFormatterBase)
    {
      // With this constructor the given formatter is used as is; Converters and
      // EnumerableConverter are not wired to this instance.
      Precondition.NotNull(p_AldevelIndexFieldStorageValueFormatterBase, () => p_AldevelIndexFieldStorageValueFormatterBase);
      m_IndexFieldStorageValueFormatterBase = p_AldevelIndexFieldStorageValueFormatterBase;
    }

    /// <summary>
    /// This method is from the Sitecore IIndexFieldStorageValueFormatter interface. This formats the value according to the <c>FieldName</c>.
    /// </summary>
    /// <param name="p_Value">The value to format</param>
    /// <param name="p_FieldName">The name of the field the value will be added to in the index</param>
    /// <returns>The formatted value</returns>
    public override object FormatValueForIndexStorage(object p_Value, string p_FieldName)
    {
      var converterContext = new IndexFieldConverterContext(p_FieldName);
      // The destination type is null here, so the base formatter always converts to a string
      // through ConvertToString.
      return m_IndexFieldStorageValueFormatterBase.FormatValueForIndexStorage(p_Value, null, converterContext);
    }

    /// <summary>
    ///   Adds a type converter based on the config file.
    /// </summary>
    /// <param name="p_ConfigNode">The config node.</param>
    public override void AddConverter(XmlNode p_ConfigNode)
    {
      // Checked here as well as in the inner formatter, so a null node fails before delegation.
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);

      m_IndexFieldStorageValueFormatterBase.AddConverter(p_ConfigNode);
    }

    public object FormatValueForIndexStorage(object p_Value)
    {
      return m_IndexFieldStorageValueFormatterBase.FormatValueForIndexStorage(p_Value);
    }

    public object FormatValueForIndexStorage(object p_Value, System.Type p_DestinationType)
    {
      return m_IndexFieldStorageValueFormatterBase.FormatValueForIndexStorage(p_Value, p_DestinationType, null);
    }

    public object FormatValueForIndexStorage(object p_Value, System.Type p_DestinationType, ITypeDescriptorContext p_DescriptorContext)
    {
      return m_IndexFieldStorageValueFormatterBase.FormatValueForIndexStorage(p_Value, p_DestinationType, p_DescriptorContext);
    }

    public object ReadFromIndexStorage(object p_IndexValue, System.Type p_DestinationType)
    {
      return m_IndexFieldStorageValueFormatterBase.ReadFromIndexStorage(p_IndexValue, p_DestinationType, null);
    }

    public object ReadFromIndexStorage(object p_IndexValue, System.Type p_DestinationType, ITypeDescriptorContext p_DescriptorContext)
    {
      return m_IndexFieldStorageValueFormatterBase.ReadFromIndexStorage(p_IndexValue, p_DestinationType, p_DescriptorContext);
    }
  }
}
