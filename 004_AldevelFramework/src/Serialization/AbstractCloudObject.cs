/*
 * Stores loosely typed properties in a string-keyed dictionary and reads them back as the
 * requested type. Each typed read picks, in array order, the first type converter whose CanConvert
 * accepts the stored value. If that converter asks for it, the converted value is written back.
 * Every write goes through one filter that drops null, DateTime.MinValue and blank strings. Reads
 * and writes lock the private m_Lock for this object, or the nested dictionary itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Serialization.TypeConverters;

namespace Aldevel.Framework.Serialization
{
  public abstract class AbstractCloudObject : Dictionary<string, object>
  {
    private readonly object m_Lock = new Object();

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Order matters because the first accepting converter wins. CastableTypeConverter comes last
    /// and accepts anything, so First always finds one; its plain cast then decides success.
    /// </summary>
    private static readonly IAbstractCloudObjectTypeConverter[] s_TypeConverters = new IAbstractCloudObjectTypeConverter[]
    {
      new StringTypeConverter(), 
      new DateTimeTypeConverter(), 
      new BoolTypeConverter(), 
      new DictionaryTypeConverter(), 
      new EnumerableTypeConverter(), 
      new NonCastableTypeConverter(),
      new CastableTypeConverter()
    };
    
    protected AbstractCloudObject()
    {
    }

    protected AbstractCloudObject(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    {
    }

    public void SetProperty(string p_Key, object p_Value)
    {
      SetProperty(this, p_Key, p_Value);
    }

    public object GetProperty(string p_Key)
    {
      Precondition.NotEmpty(p_Key, () => p_Key);
      return GetProperty(this, p_Key);
    }

    public object GetProperty(IDictionary<string, object> p_Source, string p_Key)
    {
      Precondition.NotNull(p_Source, () => p_Source);
      Precondition.NotEmpty(p_Key, () => p_Key);

      object value;
      lock (GetLockObject(p_Source))
      {
        value = p_Source.ContainsKey(p_Key)
                  ? p_Source[p_Key]
                  : null;
      }
      return value;
    }

    public T GetProperty<T>(string p_Key, T p_DefaultValue)
    {
      Precondition.NotEmpty(p_Key, () => p_Key);
      return GetProperty(this, p_Key, p_DefaultValue);
    }

    public T GetProperty<T>(string p_Key, T p_DefaultValue, bool p_CreateIfMissing)
    {
      Precondition.NotEmpty(p_Key, () => p_Key);
      return GetProperty(this, p_Key, p_DefaultValue, p_CreateIfMissing);
    }

    public T GetPropertyFromPath<T>(string[] p_KeysTrail, T p_DefaultValue)
    {
      Precondition.NotNull(p_KeysTrail, () => p_KeysTrail);

      // Every key but the last must lead to a nested Dictionary<string, object>; ["a","b","c"]
      // reads this["a"]["b"]["c"]. An empty trail or a missing link yields p_DefaultValue.
      T value = p_DefaultValue;
      IDictionary<string, object> source = this;
      for (int i = 0; i < p_KeysTrail.Length - 1; i++)
      {
        source = GetProperty(source, p_KeysTrail[i], (Dictionary<string, object>)null);
        if (source == null)
        {
          break;
        }
      }
      if (source != null && p_KeysTrail.Length > 0)
      {
        value = GetProperty(source, p_KeysTrail[p_KeysTrail.Length - 1], p_DefaultValue);
      }
      return value;
    }

    public void MergeWith(AbstractCloudObject p_Other)
    {
      Precondition.NotNull(p_Other, () => p_Other);

      foreach (var kvp in p_Other)
      {
        // Null values in p_Other are skipped, so they never clear entries here. Other values
        // overwrite existing entries, still subject to the SetProperty filter.
        if (kvp.Value != null)
        {
          SetProperty(this, kvp.Key, kvp.Value);
        }
      }
    }

    public bool PropertyExists(string p_Key)
    {
      Precondition.NotEmpty(p_Key, () => p_Key);

      return ContainsKey(p_Key);
    }

    private void SetProperty(IDictionary<string, object> p_Destination, string p_Key, object p_Value)
    {
      Precondition.NotNull(p_Destination, () => p_Destination);
      Precondition.NotEmpty(p_Key, () => p_Key);

      // Only values that carry data are stored: null, DateTime.MinValue and null, empty or
      // whitespace strings are ignored, and any existing entry is left untouched. The DateTime
      // test has to come before the general value-type branch, which would accept MinValue.
      bool shouldSetValue = false;
      if (p_Value != null)
      {
        if (p_Value is DateTime)
        {
          shouldSetValue = ((DateTime)p_Value) != DateTime.MinValue;
        }
        else if (p_Value.GetType().IsValueType)
        {
          shouldSetValue = true;
        }
        else if (p_Value is string)
        {
          shouldSetValue = !String.IsNullOrWhiteSpace((string)p_Value);
        }
        else
        {
          shouldSetValue = true;
        }
      }

      if (shouldSetValue)
      {
        lock (GetLockObject(p_Destination))
        {
          p_Destination[p_Key] = p_Value;
        }
      }
    }

    private T GetProperty<T>(IDictionary<string, object> p_Source, string p_Key, T p_DefaultValue, bool p_CreateIfMissing = false)
    {
      Precondition.NotNull(p_Source, () => p_Source);
      Precondition.NotEmpty(p_Key, () => p_Key);

      T value = p_DefaultValue;
      object propertyValue = GetProperty(p_Source, p_Key);
      if (propertyValue != null)
      {
        bool shouldResetValue = true;
        try
        {
          // A conversion failure is logged at debug level and rethrown, and the stored value is
          // not changed.
          IAbstractCloudObjectTypeConverter converter = s_TypeConverters.First(x => x.CanConvert<T>(propertyValue));
          value = converter.ConvertTo<T>(propertyValue);
          shouldResetValue = converter.ShouldResetValue();
        }
        catch (Exception e)
        {
          s_Logger.Debug(string.Format("Unable to cast value '{0}' ({1}) of property '{2}' ({3}).", propertyValue, propertyValue.GetType(), p_Key, typeof(T)), e);
          throw;
        }

        // Writing back lets the next read find the typed value directly. A converted MinValue or
        // blank string is not written back because of the SetProperty filter.
        if (shouldResetValue)
        {
          SetProperty(p_Source, p_Key, value);
        }
      }
      else if (p_CreateIfMissing)
      {
        // A missing key is stored only when p_CreateIfMissing is set, and only if the default
        // passes the SetProperty filter.
        SetProperty(p_Source, p_Key, value);
      }
      
      return value;
    }

    private object GetLockObject(object p_Instance)
    {
      // Nested dictionaries have no private lock of their own, so they are locked on themselves.
      return p_Instance == this ? m_Lock : p_Instance;
    }
  }
}
