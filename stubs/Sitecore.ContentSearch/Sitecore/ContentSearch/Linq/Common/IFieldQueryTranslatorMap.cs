// Stand-in for the host's Sitecore.ContentSearch.Linq.Common.IFieldQueryTranslatorMap: the virtual field translators of an index, by field name.
namespace Sitecore.ContentSearch.Linq.Common
{
  public interface IFieldQueryTranslatorMap<out T>
  {
    T GetTranslator(string fieldName);
  }
}
