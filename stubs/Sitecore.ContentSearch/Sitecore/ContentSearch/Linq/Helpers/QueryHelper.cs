// Stand-in for the host's Sitecore.ContentSearch.Linq.Helpers.QueryHelper: reads the field and the value out of comparison nodes.
using System;
using System.Globalization;
using Sitecore.ContentSearch.Linq.Nodes;

namespace Sitecore.ContentSearch.Linq.Helpers
{
  public static class QueryHelper
  {
    public static FieldNode GetFieldNode(BinaryNode node)
    {
      var field = node.LeftNode as FieldNode ?? node.RightNode as FieldNode;
      if (field == null)
      {
        throw new NotSupportedException(string.Format("The {0} comparison must have an index field on one side.", node.NodeType));
      }

      return field;
    }

    public static ConstantNode GetValueNode<TValue>(BinaryNode node)
    {
      return GetValueNode(node, typeof(TValue));
    }

    /// <summary>The constant side of the comparison; a number is converted to the numeric type asked for, any other value is kept as it is.</summary>
    public static ConstantNode GetValueNode(BinaryNode node, Type type)
    {
      var constant = node.RightNode as ConstantNode ?? node.LeftNode as ConstantNode;
      if (constant == null)
      {
        throw new NotSupportedException(string.Format("The {0} comparison must compare a field with a value known before the search.", node.NodeType));
      }

      Type target = Nullable.GetUnderlyingType(type) ?? type;
      if (constant.Value is IConvertible && !target.IsInstanceOfType(constant.Value) && (target.IsPrimitive || target == typeof(decimal)))
      {
        try
        {
          return new ConstantNode(Convert.ChangeType(constant.Value, target, CultureInfo.InvariantCulture), target);
        }
        catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException)
        {
        }
      }

      return constant;
    }

    public static string GetStringValue(QueryNode node)
    {
      var constant = node as ConstantNode;
      if (constant != null)
      {
        return constant.Value == null ? null : Convert.ToString(constant.Value, CultureInfo.InvariantCulture);
      }

      var field = node as FieldNode;
      return field != null ? field.FieldKey : node.ToString();
    }

    public static bool IsTrueNode(QueryNode node)
    {
      return GetBooleanValue(node) == true;
    }

    public static bool IsFalseNode(QueryNode node)
    {
      return GetBooleanValue(node) == false;
    }

    /// <summary>MatchAll is true, MatchNone false, a boolean constant its value; any other node has no boolean value.</summary>
    public static bool? GetBooleanValue(QueryNode node)
    {
      if (node.NodeType == QueryNodeType.MatchAll)
      {
        return true;
      }

      if (node.NodeType == QueryNodeType.MatchNone)
      {
        return false;
      }

      var constant = node as ConstantNode;
      return constant != null && constant.Value is bool ? (bool)constant.Value : (bool?)null;
    }
  }
}
