<%@ Page Language="C#" Inherits="Aldevel.SearchProvider.Applications.OAuth.AuthorizationLinkCallback" %>
<!DOCTYPE html>
<html>
<head><title>Authorization</title></head>
<body>
<form runat="server">
  <asp:Label ID="MessageLabel" runat="server" />
  <asp:HyperLink ID="ManualRedirectLink" runat="server" NavigateUrl="#" Text="Close this window" />
</form>
</body>
</html>
