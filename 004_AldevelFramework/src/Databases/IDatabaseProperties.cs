/*
 * Reads and writes named int and string database properties; both getters take a caller-supplied
 * default value.
 */
namespace Aldevel.Framework.Databases
{
    public interface IDatabaseProperties
    {
        int GetIntValue(string p_PropertyName, int p_DefaultValue);
        string GetStringValue(string p_PropertyName, string p_DefaultValue);
        void SetIntValue(string p_PropertyName, int p_PropertyValue);
        void SetStringValue(string p_PropertyName, string p_PropertyValue);
    }
}
