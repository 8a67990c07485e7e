<%@ Control Language="C#" Inherits="Aldevel.SearchProvider.Applications.Admin.Controls.OrganizationDocumentUsageStatistics" %>
<%@ Register TagPrefix="aldevel" TagName="UsageValue" Src="UsageValue.ascx" %>
<asp:PlaceHolder ID="WarningPanel" runat="server"><p class="warn"><asp:Label ID="WarningMessageLabel" runat="server" /></p></asp:PlaceHolder>
<asp:PlaceHolder ID="ErrorPanel" runat="server" Visible="false"><p class="error"><asp:Label ID="ErrorMessageLabel" runat="server" /></p></asp:PlaceHolder>
<table>
  <tr><td>Organization documents</td><td><asp:Label ID="NumberOfOrganizationDocumentsLabel" runat="server" /></td><td><aldevel:UsageValue ID="OrganizationOverLimitUsage" runat="server" CheckThreshold="true" /></td></tr>
  <tr><td>Organization limit</td><td><asp:Label ID="MaximumNumberOfOrganizationDocumentsLabel" runat="server" /></td><td></td></tr>
</table>
