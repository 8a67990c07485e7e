/*
 * Gets an IItem for a Sitecore ID and a preferred Language.
 */
using Aldevel.Framework.Items;
using Sitecore.Data;
using Sitecore.Globalization;

namespace Aldevel.Framework.Databases
{
    public interface IDatabaseUtilities
    {
        IItem GetItemOrDefault(ID p_ItemId, Language p_PreferredLanguage);
    }
}
