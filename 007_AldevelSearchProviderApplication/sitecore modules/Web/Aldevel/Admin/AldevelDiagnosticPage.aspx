<%@ Page Language="C#" Inherits="Aldevel.SearchProvider.Applications.Admin.AldevelDiagnosticPage" %>
<%@ Register TagPrefix="aldevel" TagName="CloudFieldStatistics" Src="Controls/CloudFieldStatistics.ascx" %>
<!DOCTYPE html>
<html>
<head><title>Diagnostic page</title></head>
<body>
<form runat="server">
  <h1>Diagnostic page</h1>
  <asp:Button ID="RefreshButton" runat="server" Text="Refresh" OnClick="HandleRefreshButtonClick" />
  <asp:Button ID="DownloadDiagnosticPackage" runat="server" Text="Download diagnostic package" />
  <div id="TroubleshootingPanel" runat="server">Some components are in an erroneous state: see the <asp:HyperLink ID="TroubleshootingGuideLink" runat="server" Text="troubleshooting guide" />.</div>

  <h2>Component states</h2>
  <table>
    <asp:Repeater ID="StateRepeater" runat="server">
      <ItemTemplate>
        <tr class="<%# Eval("StyleClass") %>"><td><%# Server.HtmlEncode(Eval("ComponentName") as string) %></td><td><%# Eval("Status") %></td><td><%# Server.HtmlEncode(Eval("Message") as string) %></td><td><pre><%# Server.HtmlEncode(Eval("ErrorDetails") as string) %></pre></td></tr>
      </ItemTemplate>
    </asp:Repeater>
  </table>

  <h2>Versions</h2>
  <asp:PlaceHolder ID="VersionCompatibilitySection" runat="server" Visible="false">
    Plug-in: <asp:Label ID="AldevelForSitecoreVersion" runat="server" />, host: <asp:Label ID="CurrentSitecoreVersion" runat="server" />, <asp:Label ID="VersionCompatibilityStatus" runat="server" />
  </asp:PlaceHolder>
  <asp:Label ID="VersionCompatibilityErrorMessage" runat="server" Visible="false" />

  <h2>Cloud organization</h2>
  <asp:PlaceHolder ID="CloudInformationSection" runat="server" Visible="false">
    <asp:HyperLink ID="CloudPlatformUrl" runat="server" Text="Administration console" Target="_blank" />
    Name: <asp:Label ID="CloudOrganizationName" runat="server" />, id: <asp:Label ID="CloudOrganizationId" runat="server" />
  </asp:PlaceHolder>
  <asp:Label ID="CloudPlatformUrlErrorMessage" runat="server" Visible="false" />
  <asp:Label ID="CloudOrganizationErrorMessage" runat="server" Visible="false" />

  <h2>Field usage</h2>
  <asp:PlaceHolder ID="OnPremisesFieldUsageSection" runat="server" Visible="false">
    Instance fields: <asp:Label ID="OnPremisesInstanceFieldCountLabel" runat="server" />
  </asp:PlaceHolder>
  <asp:PlaceHolder ID="CloudFieldUsageSection" runat="server" Visible="false">
    <aldevel:CloudFieldStatistics ID="CloudFieldUsage" runat="server" />
  </asp:PlaceHolder>

  <h2>Security providers</h2>
  <asp:PlaceHolder ID="SecurityProviderSection" runat="server" Visible="false">
    <table>
      <asp:Repeater ID="SecurityProvidersDetailsSection" runat="server">
        <ItemTemplate>
          <tr><td><%# Eval("SecurityProviderName") %></td><td><%# Eval("IsExpandedPermissionsProvider") %></td><td><%# Eval("ShouldUpdateToExpanded") %></td><td><%# Eval("FetchingStatus") %></td></tr>
        </ItemTemplate>
      </asp:Repeater>
    </table>
  </asp:PlaceHolder>
  <asp:Label ID="SecurityProviderErrorMessage" runat="server" Visible="false" />

  <h2>Configuration files</h2>
  <asp:PlaceHolder ID="MissingAldevelConfigFilesSection" runat="server" Visible="false">
    Missing:
    <ul><asp:Repeater ID="MissingAldevelConfigRepeater" runat="server"><ItemTemplate><li><%# Container.DataItem %></li></ItemTemplate></asp:Repeater></ul>
  </asp:PlaceHolder>
  <asp:PlaceHolder ID="LoadedConfigFilesSection" runat="server" Visible="false">
    Loaded:
    <ul><asp:Repeater ID="ConfigRepeater" runat="server"><ItemTemplate><li><%# Container.DataItem %></li></ItemTemplate></asp:Repeater></ul>
  </asp:PlaceHolder>
  <asp:Label ID="LoadedConfigFilesErrorMessage" runat="server" Visible="false" />

  <h2>Published items</h2>
  <asp:PlaceHolder ID="PublishedItemsSection" runat="server" Visible="false">
    <asp:Label ID="PublishedItemsStatus" runat="server" />
    <asp:Button ID="ViewPublishedItemsButton" runat="server" OnClick="HandleViewPublishedItemsButtonClick" />
    <table>
      <asp:Repeater ID="PublishedItemsRepeater" runat="server" Visible="false">
        <HeaderTemplate>
          <tr><th>Item</th><th id="PublishedItemsDatabaseHeaderColumn" runat="server"><asp:Label ID="PublishedItemsDatabaseName" runat="server" /></th><th id="PublishedItemsContentDatabaseHeaderColumn" runat="server"><asp:Label ID="PublishedItemsContentDatabaseName" runat="server" /></th></tr>
        </HeaderTemplate>
        <ItemTemplate>
          <tr><td><%# Eval("Path") %></td><td class="<%# Eval("DatabaseStyleClass") %>"><%# Eval("IsPublishedInDatabase") %></td><td class="<%# Eval("ContentDatabaseStyleClass") %>"><%# Eval("IsPublishedInContentDatabase") %></td></tr>
        </ItemTemplate>
      </asp:Repeater>
    </table>
  </asp:PlaceHolder>
  <asp:Label ID="PublishedItemsErrorMessage" runat="server" Visible="false" />

  <h2>Indexes</h2>
  <asp:PlaceHolder ID="IndexListSection" runat="server" Visible="false">
    <table>
      <asp:Repeater ID="IndexList" runat="server">
        <ItemTemplate>
          <tr><td><%# Eval("Name") %></td><td><%# Eval("IsAldevel") %></td><td><%# Eval("Type") %></td><td><%# Eval("AssemblyLocation") %></td></tr>
        </ItemTemplate>
      </asp:Repeater>
    </table>
  </asp:PlaceHolder>
  <asp:Label ID="IndexListErrorMessage" runat="server" Visible="false" />
  <asp:Label ID="NoIndexInListErrorMessage" runat="server" Visible="false" Text="No search index is configured." />

  <h2>Test indexing</h2>
  <asp:PlaceHolder ID="IndexingTestSection" runat="server" Visible="false">
    <asp:DropDownList ID="IndexNamesDropDownList" runat="server" />
    <asp:TextBox ID="ItemPathTextBox" runat="server" />
    <asp:Button ID="IndexButton" runat="server" Text="Index" OnClick="HandleIndexButtonClick" />
    <table><tr><td id="IndexingResultContainer" runat="server"><asp:Literal ID="IndexingResult" runat="server" /></td></tr></table>
  </asp:PlaceHolder>
  <asp:Label ID="IndexingTestErrorMessage" runat="server" Visible="false" />

  <h2>Logs</h2>
  <asp:PlaceHolder ID="LogViewerSection" runat="server" Visible="false">
    <asp:DropDownList ID="LogFilesList" runat="server" />
    <asp:Button ID="ViewLogButton" runat="server" Text="View" OnClick="HandleViewLogButtonClick" />
    <pre><asp:Literal ID="LogContent" runat="server" /></pre>
  </asp:PlaceHolder>
  <asp:Label ID="LogViewerErrorMessage" runat="server" Visible="false" />
</form>
</body>
</html>
