using System;

namespace Aldevel.Framework.Utils
{
    public static class EnumUtilities
    {
        public static T ParseOrDefault<T>(string p_Value, T p_DefaultValue) where T : struct
        {
            T result;

            // Enum.TryParse is case-sensitive here and also accepts numeric strings even when no
            // member has that value; null falls back to the default.
            if (!Enum.TryParse<T>(p_Value, out result))
            {
                return p_DefaultValue;
            }

            return result;
        }
    }
}
