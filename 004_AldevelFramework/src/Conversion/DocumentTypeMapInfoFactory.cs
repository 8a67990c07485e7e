/*
 * Builds a DocumentTypeMapInfo for a given type by calling the creation function supplied at
 * construction, so callers decide how that map info is made.
 */
using System;
using Sitecore.ContentSearch;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Conversion
{
  public class DocumentTypeMapInfoFactory
  {
    private readonly Func<Type, DocumentTypeMapInfo> m_CreationFunction;

    public DocumentTypeMapInfoFactory(Func<Type, DocumentTypeMapInfo> p_CreationFunction)
    {
      Precondition.NotNull(p_CreationFunction, () => p_CreationFunction);
      m_CreationFunction = p_CreationFunction;
    }

    public DocumentTypeMapInfo CreateInstance(Type p_Type)
    {
      return m_CreationFunction(p_Type);
    }
  }
}
