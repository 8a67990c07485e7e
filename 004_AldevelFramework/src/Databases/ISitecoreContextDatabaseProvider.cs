/*
 * Returns the names of the current database and of the current content database.
 */
namespace Aldevel.Framework.Databases
{
	public interface ISitecoreContextDatabaseProvider
	{
		string GetCurrentDatabaseName();
		string GetCurrentContentDatabaseName();
	}
}
