/*
 * Creates IDatabaseUtilities bound to a given database wrapper.
 */
namespace Aldevel.Framework.Databases
{
    public interface IDatabaseUtilitiesFactory
    {
        IDatabaseUtilities GetUtilities(IDatabaseWrapper p_Database);
    }
}
