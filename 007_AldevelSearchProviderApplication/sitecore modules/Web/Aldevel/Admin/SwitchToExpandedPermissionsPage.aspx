<%@ Page Language="C#" Inherits="Aldevel.SearchProvider.Applications.Admin.SwitchToExpandedPermissionsPage" %>
<!DOCTYPE html>
<html>
<head><title>Switch to expanded permissions</title></head>
<body>
<form runat="server">
  <asp:Panel ID="SecurityProvidersListSection" runat="server">
    Security provider: <asp:DropDownList ID="SecurityProvidersList" runat="server" />
    <asp:Button runat="server" Text="Authorize the switch" OnClick="OnSwapProvidersClick" />
  </asp:Panel>
  <asp:Panel ID="ListEmptySection" runat="server">No security provider is ready to switch to expanded permissions.</asp:Panel>
  <asp:Label ID="AuthorizationSucceededMessage" runat="server" />
</form>
</body>
</html>
