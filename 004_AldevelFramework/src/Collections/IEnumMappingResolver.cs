/*
 * Resolves enum values from and to mapping strings and custom attributes; T is constrained only to
 * struct, so the compiler also accepts value types that are not enums.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Collections
{
    public interface IEnumMappingResolver
    {
        bool TryParseFromMapping<T>(string p_Value, out T p_ParsedValue) where T : struct;
        IEnumerable<TCustomAttributeType> GetEnumAttribute<TCustomAttributeType, T>(T p_Value)
            where TCustomAttributeType : System.Attribute where T : struct;
        IEnumerable<string> GetEnumMappingValues<T>(T p_Value) where T : struct;
    }
}
