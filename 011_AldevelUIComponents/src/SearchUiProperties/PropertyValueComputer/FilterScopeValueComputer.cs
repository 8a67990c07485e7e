/*
 * Builds a filter expression from query filter properties and returns it as the property value;
 * the current value is ignored. A new builder from the expression builder factory gets the filter
 * rules first, then optional exclusions of the bucket and media templates, and its built
 * expression is the result. The factory comes from the static service registrar unless the
 * internal constructor receives one.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.Expressions;
using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Core.ServiceLocator;

namespace Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer
{
  public class FilterScopeValueComputer : IPropertyValueComputer<QueryFilterProperties>
  {
    private readonly IExpressionBuilderFactory m_ExpressionBuilderFactory;

    public FilterScopeValueComputer() : this(StaticServiceRegistrer.GetService<IExpressionBuilderFactory>())
    {
    }
    
    internal FilterScopeValueComputer(IExpressionBuilderFactory p_ExpressionBuilderFactory)
    {
      Precondition.NotNull(p_ExpressionBuilderFactory, () => () => p_ExpressionBuilderFactory);

      m_ExpressionBuilderFactory = p_ExpressionBuilderFactory;
    }

    public object Compute(object p_CurrentValue, QueryFilterProperties p_CurrentProperties)
    {
      // A fresh builder per call keeps rules from one computation out of the next.
      var builder = m_ExpressionBuilderFactory.CreateFilterExpressionBuilder();
      builder.AddFilterRules(p_CurrentProperties.FilterRules);

      if (p_CurrentProperties.ExcludeBucketFolders)
      {
        builder.ExcludeBucketTemplate();
      }

      if (p_CurrentProperties.ExcludeMediaFolders)
      {
        builder.ExcludeMediaTemplate();
      }

      return builder.BuildExpression();
    }
  }
}
