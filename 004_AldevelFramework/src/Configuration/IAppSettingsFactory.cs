/*
 * Returns application settings as a NameValueCollection behind an injectable interface.
 */
using System.Collections.Specialized;

namespace Aldevel.Framework.Configuration
{
    public interface IAppSettingsFactory
    {
        NameValueCollection GetSettings();
    }
}
