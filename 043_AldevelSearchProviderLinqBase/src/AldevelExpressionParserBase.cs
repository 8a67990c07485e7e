/*
 * Translates LINQ method calls and member accesses in a search expression tree into query nodes.
 * VisitMethodCall routes each call by its declaring type. Methods of AldevelQueryableExtensions
 * and SearchResultItemExtensions are dispatched by name to private visitors, and every other call
 * goes to BaseExpressionParserAccessor. Each visitor checks the argument count with
 * GetMethodArguments, turns the arguments into child nodes through the accessor's Visit, and wraps
 * them in a combined node such as AndNode, OrNode or an Aldevel-specific node.
 * BaseExpressionParserAccessor must be set before visiting, because the visitors call it to build
 * every child node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.LinqBase.Nodes;
using Sitecore;
using Sitecore.ContentSearch.ComputedFields;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Linq.Nodes;
using Sitecore.ContentSearch.Linq.Parsing;
using Expression = System.Linq.Expressions.Expression;
using FieldNode = Sitecore.ContentSearch.Linq.Nodes.FieldNode;

namespace Aldevel.SearchProvider.LinqBase
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelExpressionParserBase : IExpressionParserBase
  {
    #region Static fields

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    #region Properties

    /// <summary>
    /// Supplies the base parser's visiting, quote-stripping and conversion helpers; this class only
    /// adds the Aldevel-specific cases and hands everything else back to it.
    /// </summary>
    public IBaseExpressionParserAccessor BaseExpressionParserAccessor { get; set; }

    #endregion

    #region Methods

    public QueryNode VisitMethodCall([NotNull] MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitMethodCall");
      Precondition.NotNull(p_MethodCall, () => p_MethodCall);

      QueryNode returnNode;
      // Matches the exact declaring type, so extension methods with the same names declared on
      // other types fall through to the base parser.
      if (p_MethodCall.Method.DeclaringType == typeof(AldevelQueryableExtensions))
      {
        returnNode = VisitAldevelExtensionMethod(p_MethodCall);
      }
      else if (p_MethodCall.Method.DeclaringType == typeof(SearchResultItemExtensions))
      {
        returnNode = VisitSearchResultItemExtensionMethod(p_MethodCall);
      }
      else
      {
        returnNode = BaseExpressionParserAccessor.VisitMethodCall(p_MethodCall);
      }

      s_Logger.TraceExiting("VisitMethodCall");

      return returnNode;
    }

    /// <summary>
    /// Member access directly on the lambda parameter, such as item.Name in item =&gt; item.Name ==
    /// x, is read as an item property. Anything else goes to the base member-access handling,
    /// including static members (null Expression), captured variables and nested paths like
    /// item.A.B, whose inner expression is item.A rather than the parameter.
    /// </summary>
    public QueryNode VisitMemberAccess([NotNull] MemberExpression p_Expression)
    {
      if (p_Expression.Expression == null || p_Expression.Expression.NodeType != ExpressionType.Parameter)
      {
        return BaseExpressionParserAccessor.VisitMemberAccess(p_Expression);
      }
      return BaseExpressionParserAccessor.VisitItemProperty(p_Expression);
    }

    /// <summary>
    /// Returns the call's arguments as an array after checking their count. With an expected count
    /// of 0 or less, no check is made and an empty array is returned. Otherwise a mismatch throws:
    /// expecting 2 for a call with 3 arguments gives an InvalidOperationException naming both
    /// counts. When debug logging is on, argument i is logged as number i + 1.
    /// </summary>
    public Expression[] GetMethodArguments([NotNull] MethodCallExpression p_MethodCall, int p_ExpectedArgumentsCount)
    {
      s_Logger.TraceEntering("GetMethodArguments");
      Precondition.NotNull(p_MethodCall, () => p_MethodCall);

      var args = new Expression[0];
      if (p_ExpectedArgumentsCount > 0)
      {
        var argumentsCount = p_MethodCall.Arguments.Count;
        if (argumentsCount != p_ExpectedArgumentsCount)
        {
          throw new InvalidOperationException(
            String.Format("Wrong number of arguments from method call {0}; expected: {1} but was: {2}",
                          p_MethodCall,
                          p_ExpectedArgumentsCount,
                          argumentsCount));
        }

        args = p_MethodCall.Arguments.ToArray();

        if (s_Logger.IsDebugEnabled)
        {
          for (var i = 0; i < args.Length; i++)
          {
            s_Logger.Debug("Method argument {0}: {1}", i + 1, args[i].ToString());
          }
        }
      }

      s_Logger.TraceExiting("GetMethodArguments");
      return args;
    }

    /// <summary>
    /// Dispatches on the method name alone. An unknown name is logged as a warning and the method
    /// returns null rather than throwing, so callers of VisitMethodCall can receive a null node.
    /// </summary>
    private QueryNode VisitAldevelExtensionMethod(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitAldevelExtensionMethod");

      QueryNode returnNode = null;

      switch (p_MethodCall.Method.Name)
      {
        case "AldevelWhere":
          returnNode = VisitAldevelWhere(p_MethodCall);
          break;
        case "AldevelOr":
          returnNode = VisitAldevelOr(p_MethodCall);
          break;
        case "AldevelBoost":
          returnNode = VisitAldevelBoost(p_MethodCall);
          break;
        case "AldevelAdvancedExpression":
          returnNode = VisitAldevelAdvancedExpressionNode(p_MethodCall);
          break;
        case "AldevelConstantExpression":
          returnNode = VisitAldevelConstantExpressionNode(p_MethodCall);
          break;
        case "AldevelIn":
          returnNode = VisitAldevelIn(p_MethodCall);
          break;
        case "PhoneticMatch":
          returnNode = VisitAldevelPhonetic(p_MethodCall);
          break;
        case "ContainsKeyword":
          returnNode = VisitContainsKeyword(p_MethodCall);
          break;
        case "ExactMatch":
          returnNode = VisitExactMatch(p_MethodCall);
          break;
        case "GetAldevelQueryResults":
          returnNode = VisitGetAldevelQueryResultsNode(p_MethodCall);
          break;
        default:
          s_Logger.Warn("Method \"{0}\" is not supported.", p_MethodCall.Method.Name);
          break;
      }

      s_Logger.TraceExiting("VisitAldevelExtensionMethod");

      return returnNode;
    }

    /// <summary>
    /// Both supported getters are handled as field indexers; other names are warned about and yield
    /// null.
    /// </summary>
    private QueryNode VisitSearchResultItemExtensionMethod(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitSearchResultItemExtensionMethod");

      QueryNode returnNode = null;

      switch (p_MethodCall.Method.Name)
      {
        case "GetNumericalFieldValue":
          returnNode = VisitGetNumericalFieldValue(p_MethodCall);
          break;        
        case "GetDateFieldValue":
          returnNode = VisitGetDateFieldValue(p_MethodCall);
          break;
        default:
          s_Logger.Warn("Method \"{0}\" is not supported.", p_MethodCall.Method.Name);
          break;
      }

      s_Logger.TraceExiting("VisitSearchResultItemExtensionMethod");

      return returnNode;
    }

    /// <summary>
    /// Visits both of the two arguments in order and joins the results with an AndNode.
    /// </summary>
    private QueryNode VisitAldevelWhere(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitAldevelWhere");
      Expression[] args = GetMethodArguments(p_MethodCall, 2);

      var leftNode = BaseExpressionParserAccessor.Visit(args[0]);
      var rightNode = BaseExpressionParserAccessor.Visit(args[1]);

      s_Logger.Debug("return new AndNode({0}, {1})", leftNode, rightNode);
      var returnNode = new AndNode(leftNode, rightNode);

      s_Logger.TraceExiting("VisitAldevelWhere");
      return returnNode;
    }

    private QueryNode VisitAldevelOr(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitAldevelOr");
      Expression[] args = GetMethodArguments(p_MethodCall, 2);

      // The two sides are combined with OR instead of the AND used by AldevelWhere.
      var leftNode = BaseExpressionParserAccessor.Visit(args[0]);
      var rightNode = BaseExpressionParserAccessor.Visit(args[1]);

      s_Logger.Debug("return new OrNode({0}, {1})", leftNode, rightNode);
      var returnNode = new OrNode(leftNode, rightNode);

      s_Logger.TraceExiting("VisitAldevelOr");
      return returnNode;
    }

    /// <summary>
    /// Takes three arguments: a condition expression, a quoted lambda whose body is the boosted
    /// expression, and a boost value.
    /// </summary>
    private QueryNode VisitAldevelBoost(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitAldevelBoost");
      Expression[] args = GetMethodArguments(p_MethodCall, 3);

      var conditionNode = BaseExpressionParserAccessor.Visit(args[0]);
      // StripQuotes removes any Quote wrapper around the lambda argument and Convert yields the
      // LambdaExpression. Only its Body is visited, so the parameter declaration itself never
      // becomes a node.
      var boostedExpressionNode =
        BaseExpressionParserAccessor.Visit(
          BaseExpressionParserAccessor.Convert<LambdaExpression>(BaseExpressionParserAccessor.StripQuotes(args[1]))
                           .Body);

      // The third argument must visit to a ConstantNode holding a boxed int, or the casts here and
      // below throw; for example, a long constant 5 fails the (int) unboxing.
      var valueNode = (ConstantNode)BaseExpressionParserAccessor.Visit(args[2]);

      s_Logger.Debug("return new AldevelBoostNode({0}, {1}, {2})", conditionNode, boostedExpressionNode,
        (int)valueNode.Value);
      var returnNode = new AldevelBoostNode(conditionNode, boostedExpressionNode, (int)valueNode.Value);

      s_Logger.TraceExiting("VisitAldevelBoost");
      return returnNode;
    }

    /// <summary>
    /// Visits the field argument directly and takes the value either as a string constant or as a
    /// lambda body, through ExtractConstantOrLambdaExpression.
    /// </summary>
    private QueryNode VisitAldevelAdvancedExpressionNode(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitAldevelAdvancedExpressionNode");
      Expression[] args = GetMethodArguments(p_MethodCall, 2);

      var fieldNode = BaseExpressionParserAccessor.Visit(args[0]);
      var valueNode = ExtractConstantOrLambdaExpression<string>(args[1]);

      s_Logger.Debug("return new AldevelAdvancedExpressionNode({0}, {1})", fieldNode, valueNode);
      var returnNode = new AldevelAdvancedExpressionNode(fieldNode, valueNode);

      s_Logger.TraceExiting("VisitAldevelAdvancedExpressionNode");
      return returnNode;
    }

    /// <summary>
    /// Uses the same argument handling as the advanced-expression visitor; only the node type built
    /// differs.
    /// </summary>
    private QueryNode VisitAldevelConstantExpressionNode(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitAldevelConstantExpressionNode");
      Expression[] args = GetMethodArguments(p_MethodCall, 2);

      var fieldNode = BaseExpressionParserAccessor.Visit(args[0]);
      var valueNode = ExtractConstantOrLambdaExpression<string>(args[1]);

      s_Logger.Debug("return new AldevelConstantExpressionNode({0}, {1})", fieldNode, valueNode);
      var returnNode = new AldevelConstantExpressionNode(fieldNode, valueNode);

      s_Logger.TraceExiting("VisitAldevelConstantExpressionNode");
      return returnNode;
    }

    /// <summary>
    /// A ConstantExpression argument must have exactly the type TConstant (an exact type match, not
    /// assignability), so with TConstant as string a constant int 5 throws NotSupportedException.
    /// Any non-constant argument is treated as a possibly quoted lambda, and only its body is
    /// visited.
    /// </summary>
    private QueryNode ExtractConstantOrLambdaExpression<TConstant>(Expression p_MethodArgumentExpression)
    {
      QueryNode returnNode;

      var constantExpression = p_MethodArgumentExpression as ConstantExpression;

      if (constantExpression != null)
      {
        if (constantExpression.Type == typeof (TConstant))
        {
          returnNode = BaseExpressionParserAccessor.Visit(constantExpression);
        }
        else
        {
          throw new NotSupportedException(
            String.Format(
              "The method cannot be invoked with a constant expression of type \"{0}\". The constant expresssion must be of type \"{1}\".",
              constantExpression.Type.FullName, typeof (TConstant).FullName));
        }
      }
      else
      {
        returnNode =
          BaseExpressionParserAccessor.Visit(
            BaseExpressionParserAccessor.Convert<LambdaExpression>(
              BaseExpressionParserAccessor.StripQuotes(p_MethodArgumentExpression)).Body);
      }
      return returnNode;
    }

    /// <summary>
    /// Accepts one or two arguments. The first is visited as the query expression, and the optional
    /// second must visit to a constant holding the results options.
    /// </summary>
    private QueryNode VisitGetAldevelQueryResultsNode(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitGetAldevelQueryResultsNode");
      // Passing the call's own argument count makes the count check always pass, so this call only
      // copies the arguments.
      var args = GetMethodArguments(p_MethodCall, p_MethodCall.Arguments.Count);
      // These default options are kept when the call supplies no second argument.
      var options = new AldevelQueryResultsOptions();
      var expressionNode = BaseExpressionParserAccessor.Visit(args[0]);
      if (args.Length >= 2)
      {
        var optionsNode = BaseExpressionParserAccessor.Visit(args[1]);
        if (optionsNode.NodeType != QueryNodeType.Constant)
        {
          throw new NotSupportedException(string.Format("Invalid GetAldevelQueryResults options node type: {0} - {1}", optionsNode.NodeType, optionsNode));
        }
        // The constant must hold a AldevelQueryResultsOptions instance, or the cast throws.
        options = (AldevelQueryResultsOptions)((ConstantNode)optionsNode).Value;
      }
      s_Logger.Debug("return new AldevelQueryResultsNode({0}, {1})", expressionNode, options);
      var returnNode = new AldevelQueryResultsNode(expressionNode, options);

      s_Logger.TraceExiting("VisitGetAldevelQueryResultsNode");
      return returnNode;
    }

    /// <summary>
    /// Expects three arguments: the container field and two quoted lambdas, one selecting the
    /// containee field and one producing the values.
    /// </summary>
    private QueryNode VisitAldevelIn(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitAldevelIn");
      Expression[] args = GetMethodArguments(p_MethodCall, 3);

      // Some castings below
      var containerNode = BaseExpressionParserAccessor.Visit(args[0]) as FieldNode;
      var containeeNode =
        BaseExpressionParserAccessor.Visit(
          BaseExpressionParserAccessor.Convert<LambdaExpression>(BaseExpressionParserAccessor.StripQuotes(args[1])).
            Body) as FieldNode;

      var valuesNode =
        BaseExpressionParserAccessor.Visit(
          BaseExpressionParserAccessor.Convert<LambdaExpression>(BaseExpressionParserAccessor.StripQuotes(args[2])).
            Body);

      s_Logger.Debug("return new AldevelInNode({0}, {1}, {2})", containerNode.FieldKey, containeeNode.FieldKey, valuesNode);
      // Only the FieldKey of each field node is passed on, while the values node is kept whole;
      // both field visits must yield a FieldNode for the keys to be read.
      var returnNode = new AldevelInNode(containerNode.FieldKey, containeeNode.FieldKey, valuesNode);

      s_Logger.TraceExiting("VisitAldevelIn");
      return returnNode;
    }

    /// <summary>
    /// Visits the field and value arguments in order and wraps them in an AldevelPhoneticNode; no
    /// constant or lambda unwrapping is applied to the value.
    /// </summary>
    private QueryNode VisitAldevelPhonetic(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitAldevelPhonetic");
      Expression[] args = GetMethodArguments(p_MethodCall, 2);

      var fieldNode = BaseExpressionParserAccessor.Visit(args[0]);
      var valueNode = BaseExpressionParserAccessor.Visit(args[1]);

      s_Logger.Debug("return new AldevelPhoneticNode({0}, {1})", fieldNode, valueNode);
      var returnNode = new AldevelPhoneticNode(fieldNode, valueNode);

      s_Logger.TraceExiting("VisitAldevelPhonetic");
      return returnNode;
    }

    /// <summary>
    /// Both typed getters are turned into nodes exactly like an item field indexer access, by the
    /// base parser.
    /// </summary>
    private QueryNode VisitGetNumericalFieldValue(MethodCallExpression p_MethodCall)
    {
      return BaseExpressionParserAccessor.VisitFieldIndexer(p_MethodCall);
    }

    private QueryNode VisitGetDateFieldValue(MethodCallExpression p_MethodCall)
    {
      return BaseExpressionParserAccessor.VisitFieldIndexer(p_MethodCall);
    }

    /// <summary>
    /// Builds an AldevelContainsKeywordNode from the visited field and value arguments;
    /// VisitExactMatch below follows the same two-argument pattern with AldevelExactMatchNode.
    /// </summary>
    private QueryNode VisitContainsKeyword(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitContainsKeyword");
      Expression[] args = GetMethodArguments(p_MethodCall, 2);

      var fieldNode = BaseExpressionParserAccessor.Visit(args[0]);

      var valueNode = BaseExpressionParserAccessor.Visit(args[1]);

      s_Logger.Debug("fieldNode: {0}, valueNode: {1}", fieldNode, valueNode);
      var returnNode = new AldevelContainsKeywordNode(fieldNode, valueNode);

      s_Logger.TraceExiting("VisitContainsKeyword");
      return returnNode;
    }

    private QueryNode VisitExactMatch(MethodCallExpression p_MethodCall)
    {
      s_Logger.TraceEntering("VisitExactMatch");
      Expression[] args = GetMethodArguments(p_MethodCall, 2);

      var fieldNode = BaseExpressionParserAccessor.Visit(args[0]);

      var valueNode = BaseExpressionParserAccessor.Visit(args[1]);

      s_Logger.Debug("fieldNode: {0}, valueNode: {1}", fieldNode, valueNode);
      var returnNode = new AldevelExactMatchNode(fieldNode, valueNode);

      s_Logger.TraceExiting("VisitExactMatch");
      return returnNode;
    }
    #endregion
  }
}
