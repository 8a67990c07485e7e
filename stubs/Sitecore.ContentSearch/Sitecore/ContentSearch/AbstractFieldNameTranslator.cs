// Stand-in for the host's Sitecore.ContentSearch.AbstractFieldNameTranslator: an index's field names, and which document fields fill
// which members of a result type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Sitecore.ContentSearch.Linq.Common;

namespace Sitecore.ContentSearch
{
    public abstract class AbstractFieldNameTranslator : FieldNameTranslator
    {
        /// <summary>
        /// Each document field goes to the properties whose index field name it is; for the indexer, also under its own name.
        /// </summary>
        public virtual IDictionary<string, List<string>> MapDocumentFieldsToType(Type type, MappingTargetType target, IEnumerable<string> documentFieldNames)
        {
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(property => property.GetIndexParameters().Length == 0).ToArray();
            var map = new Dictionary<string, List<string>>();
            foreach (string fieldName in documentFieldNames)
            {
                List<string> members = properties.Where(property => string.Equals(GetIndexFieldName(property), fieldName, StringComparison.OrdinalIgnoreCase))
                                                 .Select(property => property.Name).ToList();
                if (target == MappingTargetType.Indexer && !members.Contains(fieldName))
                {
                    members.Add(fieldName);
                }
                map[fieldName] = members;
            }
            return map;
        }
    }
}
