/*
 * Reads named settings as bool, int or string, each call taking a default value of the same type.
 */
namespace Aldevel.Framework.Utils
{
  public interface ISettings
  {
    bool GetBoolSetting(string p_Name, bool p_DefaultValue);

    int GetIntSetting(string p_Name, int p_DefaultValue);

    string GetSetting(string p_Name, string p_DefaultValue);
  }
}
