/*
 * Wizard state for one security cache entity. The entity name, its type (stored as two separate
 * keys) and an exists flag all live in the base StateBag.
 */
using Aldevel.SearchProvider.Security;

namespace Aldevel.SearchProvider.Applications.States
{
  public class AldevelSecurityCacheState : AbstractWizardState
  {
    #region Constants

    private const string ENTITY_NAME_KEY = "SECURITY_CACHE_ENTITY_NAME";
    private const string ENTITY_TYPE_KEY = "SECURITY_CACHE_ENTITY_TYPE";
    private const string ENTITY_TYPE_NAME_KEY = "SECURITY_CACHE_ENTITY_TYPE_NAME";
    private const string ENTITY_EXISTS_KEY = "SECURITY_CACHE_ENTITY_EXISTS";

    #endregion

    #region Properties

    public string EntityName
    {
      get
      {
        // An unset name reads as an empty string, not null.
        return GetProperty<string>(ENTITY_NAME_KEY) ?? "";
      }
      set
      {
        SetProperty(ENTITY_NAME_KEY, value);
      }
    }

    public SecurityEntityType EntityType
    {
      get
      {
        // A new object is built on every read from the two stored strings, each defaulting to
        // empty. Changing the returned object does not update the state; assign the property again
        // instead.
        return new SecurityEntityType
               {
                 Type = GetProperty<string>(ENTITY_TYPE_KEY) ?? "",
                 Name = GetProperty<string>(ENTITY_TYPE_NAME_KEY) ?? ""
               };
      }
      set
      {
        // Splits the object into two keys; only Type and Name are stored.
        SetProperty(ENTITY_TYPE_KEY, value.Type);
        SetProperty(ENTITY_TYPE_NAME_KEY, value.Name);
      }
    }

    public bool EntityExists
    {
      get
      {
        return GetBoolProperty(ENTITY_EXISTS_KEY);
      }
      set
      {
        SetProperty(ENTITY_EXISTS_KEY, value);
      }
    }

    #endregion
  }
}
