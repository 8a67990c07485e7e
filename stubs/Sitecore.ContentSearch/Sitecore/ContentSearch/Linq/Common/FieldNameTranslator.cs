// Stand-in for the host's Sitecore.ContentSearch.Linq.Common.FieldNameTranslator: turns a member or field name of a query into the index field name.
using System.Linq;
using System.Reflection;

namespace Sitecore.ContentSearch.Linq.Common
{
  public abstract class FieldNameTranslator
  {
    public abstract string GetIndexFieldName(string fieldName);

    /// <summary>A member named by an <see cref="IndexFieldAttribute"/> uses that name, any other its own.</summary>
    public virtual string GetIndexFieldName(MemberInfo member)
    {
      var attribute = member.GetCustomAttributes(typeof(IndexFieldAttribute), true).Cast<IndexFieldAttribute>().FirstOrDefault();
      return GetIndexFieldName(attribute != null ? attribute.IndexFieldName : member.Name);
    }
  }
}
