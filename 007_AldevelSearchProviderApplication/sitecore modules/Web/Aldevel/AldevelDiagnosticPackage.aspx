<%@ Page Language="C#" Inherits="Aldevel.SearchProvider.Applications.AldevelDiagnosticPackage" %>
<!DOCTYPE html>
<html>
<head><title>Diagnostic package</title></head>
<body>
<form id="credentials" runat="server">
  User name <input name="username" /> Password <input name="password" type="password" />
  <asp:Button runat="server" Text="Download" OnClick="OnSubmitClick" />
  <asp:Label ID="ErrorMessage" runat="server" />
</form>
</body>
</html>
