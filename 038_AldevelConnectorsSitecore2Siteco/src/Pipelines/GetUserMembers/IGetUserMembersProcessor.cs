/*
 * Contract for one step that acts on the GetUserMembersArgs it is given.
 */
namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Pipelines.GetUserMembers
{
  public interface IGetUserMembersProcessor
  {
    void Process(GetUserMembersArgs p_Args);
  }
}
