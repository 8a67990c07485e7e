/*
 * Translates a Sitecore field name into Aldevel format.
 */
namespace Aldevel.Framework.Fields
{
    public interface IToAldevelFieldTranslator
    {
        string TranslateToAldevelFormat(string p_SitecoreFieldName);        
    }
}
