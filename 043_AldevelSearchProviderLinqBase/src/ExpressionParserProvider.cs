/*
 * Hands out expression parsers through one shared provider. The static constructor builds Current
 * once from the shared object factory and an ExpressionParserTypeHandler.
 * GetDefaultExpressionParser just forwards to that instance, so every caller that does not build
 * its own provider uses the same one. GetExpressionParser passes its three values to the base
 * class's CreateInstance as creation arguments.
 */
using System;

using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Log;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;

using Sitecore.ContentSearch.Linq.Common;

namespace Aldevel.SearchProvider.LinqBase
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ExpressionParserProvider : BaseInstanceProvider<IExpressionParser>, IExpressionParserProvider
  {
    public static IExpressionParserProvider Current { get; private set; }

    static ExpressionParserProvider()
    {
      ExpressionParserProvider.Current = new ExpressionParserProvider(Aldevel.Framework.ObjectFactory.ObjectFactory.Current, new ExpressionParserTypeHandler());
    }

    public ExpressionParserProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<IExpressionParser> p_TypeHandler)
      : base(p_ObjectFactory, p_TypeHandler)
    {
    }

    /// <summary>
    /// The arguments go on in the order element type, item type, field name translator, with no
    /// null checks here.
    /// </summary>
    public IExpressionParser GetExpressionParser(Type p_ElementType, Type p_ItemType, FieldNameTranslator p_FieldNameTranslator)
    {
      return base.CreateInstance(p_ElementType, p_ItemType, p_FieldNameTranslator);
    }

    public static IExpressionParser GetDefaultExpressionParser(Type p_Type, Type p_ItemType, FieldNameTranslator p_FieldNameTranslator)
    {
      return ExpressionParserProvider.Current.GetExpressionParser(p_Type, p_ItemType, p_FieldNameTranslator);
    }
  }
}
