/*
 * Holds the indexing event names as string constants, each built from the "indexing:" prefix and a
 * lowercase action name. Being compile-time constants, the values are copied into every assembly
 * that reads them, so a changed value needs those callers rebuilt.
 */
namespace Aldevel.SearchProvider.Events
{
  /// <summary>
  /// Class wrapping Event constants
  /// </summary>
  public static class EventsConstants
  {
    /// <summary>
    /// Several actions come in pairs, an -ing form (adding, updatingitem) and an -ed form (added,
    /// updateditem), and adding and added also have recursive variants.
    /// </summary>
    public const string INDEXING_ADDED = "indexing:added";
    public const string INDEXING_ADDED_RECURSIVE = "indexing:addedrecursive";
    public const string INDEXING_ADDING = "indexing:adding";
    public const string INDEXING_ADDING_RECURSIVE = "indexing:addingrecursive";
    public const string INDEXING_DELETE_GROUP = "indexing:deletegroup";
    public const string INDEXING_DELETE_ITEM = "indexing:deleteitem";
    public const string INDEXING_END = "indexing:end";
    public const string INDEXING_EXCLUDED_FROM_INDEX = "indexing:excludedfromindex";
    public const string INDEXING_PROPERTY_ADD = "indexing:propertyadd";
    public const string INDEXING_PROPERTY_GET = "indexing:propertyget";
    public const string INDEXING_PROPERTY_SET = "indexing:propertyset";
    public const string INDEXING_REFRESH_END = "indexing:refreshend";
    public const string INDEXING_REFRESH_START = "indexing:refreshstart";
    public const string INDEXING_START = "indexing:start";
    public const string INDEXING_UPDATED_ITEM = "indexing:updateditem";
    public const string INDEXING_UPDATE_DEPENDENTS = "indexing:updatedependents";
    public const string INDEXING_UPDATING_ITEM = "indexing:updatingitem";
  }

}
