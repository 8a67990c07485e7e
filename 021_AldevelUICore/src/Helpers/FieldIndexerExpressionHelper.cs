/*
 * Builds a LINQ expression that reads a named field through the string-keyed indexer of a
 * parameter's type, so the field name Title yields the equivalent of p_Instance["Title"].
 */
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Sitecore.Diagnostics;

namespace Aldevel.UI.Core.Helpers
{
  public static class FieldIndexerExpressionHelper
  {
    public static Expression GetFieldIndexerExpression(ParameterExpression p_Instance, string p_FieldName)
    {
      // C# names an indexer Item unless the type carries a DefaultMemberAttribute naming another
      // member; the attribute lookup also searches inherited attributes.
      string defaultMemberName = "Item";
      object[] defaultMemberNameAttributes = p_Instance.Type.GetCustomAttributes(typeof(DefaultMemberAttribute), true);
      if (defaultMemberNameAttributes.Any())
      {
        defaultMemberName = (defaultMemberNameAttributes[0] as DefaultMemberAttribute).MemberName;
      }

      // Only an indexer taking exactly one string argument matches this lookup.
      PropertyInfo indexerProperty = p_Instance.Type.GetProperty(defaultMemberName, new[] { typeof(string) });

      Assert.IsNotNull(indexerProperty, "Could not find the proper indexer. Expecting: string this[string]");

      MethodInfo indexerGetter = indexerProperty.GetMethod;

      return Expression.Call(p_Instance, indexerGetter, Expression.Constant(p_FieldName));
    }
  }
}
