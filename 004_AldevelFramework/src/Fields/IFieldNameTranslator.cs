/*
 * Translates field names in both directions by combining the two translator interfaces. It adds an
 * overload with a prefix switch and exposes settable IndexNamesBuilder and FieldMap dependencies.
 */
using Aldevel.Framework.Configuration;

namespace Aldevel.Framework.Fields
{
    public interface IFieldNameTranslator: IToAldevelFieldTranslator, IToSitecoreFieldTranslator
    {
        IIndexNamesBuilder IndexNamesBuilder { get; set; }
        IAldevelFieldMap FieldMap { get; set; }
        string TranslateToAldevelFormat(string p_SitecoreFieldName, bool p_UsePrefix);
    }
}
