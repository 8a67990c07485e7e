namespace Aldevel.Framework.Security
{
  // From Sitecore.Search.Security.IdentityType.
  //Summary:
  //   Represents the type of the account identity.
  public enum IdentityType
  {
    //Summary:
    //   The identity type is User.
    User = 0,
    //Summary:
    //   The identity type is Group.
    Group = 1,
    //Summary:
    //   A role: sent to the search platform as a Group.
    Role = Group,
  }
}
