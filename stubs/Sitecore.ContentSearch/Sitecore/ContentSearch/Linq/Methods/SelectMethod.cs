// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.SelectMethod: the projection applied to each result.
using System;
using System.Linq.Expressions;

namespace Sitecore.ContentSearch.Linq.Methods
{
  public class SelectMethod : QueryMethod
  {
    private Delegate m_Delegate;

    public SelectMethod(LambdaExpression lambda, string[] fieldNames)
    {
      Lambda = lambda;
      FieldNames = fieldNames;
    }

    public LambdaExpression Lambda { get; private set; }

    public string[] FieldNames { get; private set; }

    /// <summary>The compiled projection.</summary>
    public Delegate Delegate
    {
      get { return m_Delegate ?? (m_Delegate = Lambda.Compile()); }
    }

    public override QueryMethodType MethodType => QueryMethodType.Select;

    public override string ToString()
    {
      return "Select(" + Lambda + ")";
    }
  }
}
