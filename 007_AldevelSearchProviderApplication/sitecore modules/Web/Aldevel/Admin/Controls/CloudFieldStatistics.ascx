<%@ Control Language="C#" Inherits="Aldevel.SearchProvider.Applications.Admin.Controls.CloudFieldStatistics" %>
<%@ Register TagPrefix="aldevel" TagName="UsageValue" Src="UsageValue.ascx" %>
<asp:PlaceHolder ID="WarningPanel" runat="server"><p class="warn"><asp:Label ID="WarningMessageLabel" runat="server" /></p></asp:PlaceHolder>
<table>
  <tr><th></th><th>Fields</th><th>Of the organization limit</th></tr>
  <tr><td>This instance</td><td><asp:Label ID="NumberOfInstanceFieldsLabel" runat="server" /></td><td><aldevel:UsageValue ID="InstanceOverLimitUsage" runat="server" CheckThreshold="true" /></td></tr>
  <tr><td>Organization</td><td><asp:Label ID="NumberOfOrganizationFieldsLabel" runat="server" /></td><td><aldevel:UsageValue ID="OrganizationOverLimitUsage" runat="server" CheckThreshold="true" /></td></tr>
  <tr><td>Organization limit</td><td><asp:Label ID="MaximumNumberOfOrganizationFieldsLabel" runat="server" /></td><td></td></tr>
</table>
