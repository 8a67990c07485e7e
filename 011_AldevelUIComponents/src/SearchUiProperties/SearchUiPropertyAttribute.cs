/*
 * Marks a model property for output by PropertiesWriter, optionally setting its key, serializer,
 * value computer, prefix and prebind behaviour. It can be applied several times.
 */
using System;

namespace Aldevel.UI.Components.SearchUiProperties
{
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
  public class SearchUiPropertyAttribute : Attribute
  {
    public string PropertyKey { get; set; }

    public Type PropertySerializer { get; set; }

    public Type PropertyValueComputer { get; set; }

    public bool Prefix { get; set; }

    public string Prebind { get; set; }

    public bool AddPrebindWhenEmpty { get; set; }
  }
}
