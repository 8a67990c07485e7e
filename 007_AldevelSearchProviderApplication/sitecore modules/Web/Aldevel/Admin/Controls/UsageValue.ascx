<%@ Control Language="C#" Inherits="Aldevel.SearchProvider.Applications.Admin.Controls.UsageValue" %>
<asp:Label ID="UsageLabel" runat="server" /><asp:Image ID="HighUsageImage" runat="server" AlternateText="High usage" Visible="false" />
