/*
 * Resolves a profile's name from its item.
 */
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Fields.Analytics
{
    public interface IProfileUtilities
    {
        string GetProfileName(IItem p_ProfileItem);
    }
}
