/*
 * Marks a model property to be filled from the raw property named by PropertyName, which must not
 * be empty; it also holds optional converter and modifier types for the reader.
 */
using System;

using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.SitecoreProperties
{
  [AttributeUsage(AttributeTargets.Property)]
  public class SitecorePropertyAttribute : Attribute
  {
    public Type PropertyConverter { get; set; }

    public Type PropertyModifier { get; set; }

    public string PropertyName { get; private set; }

    public SitecorePropertyAttribute(string p_PropertyName)
    {
      Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

      PropertyName = p_PropertyName;
    }
  }
}
