/*
 * Supplies the IDatabaseProperties of the common database.
 */
namespace Aldevel.Framework.Databases
{
    public interface IDatabasePropertiesFactory
    {
        IDatabaseProperties GetCommonDatabaseProperties();
    }
}
