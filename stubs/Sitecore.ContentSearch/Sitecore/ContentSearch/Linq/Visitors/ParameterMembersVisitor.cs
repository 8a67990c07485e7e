// Stand-in for the host's Sitecore.ContentSearch.Linq.Visitors.ParameterMembersVisitor: finds whether an expression reads a lambda parameter, and which members of it.
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Sitecore.ContentSearch.Linq.Visitors
{
  public class ParameterMembersVisitor : ExpressionVisitor
  {
    public ParameterMembersVisitor()
    {
      Members = new List<MemberInfo>();
    }

    public bool UsesParameter { get; private set; }

    public List<MemberInfo> Members { get; private set; }

    public static ParameterMembersVisitor Run(Expression expression)
    {
      var visitor = new ParameterMembersVisitor();
      visitor.Visit(expression);
      return visitor;
    }

    protected override Expression VisitParameter(ParameterExpression node)
    {
      UsesParameter = true;
      return node;
    }

    protected override Expression VisitMember(MemberExpression node)
    {
      if (node.Expression is ParameterExpression)
      {
        Members.Add(node.Member);
      }

      return base.VisitMember(node);
    }
  }
}
