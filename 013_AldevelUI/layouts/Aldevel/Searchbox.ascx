<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelSearchbox" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-searchbox" data-options="<%: Model.GetJavaScriptInitializationOptions() %>" data-search-endpoint="<%: Model.GetJavaScriptSearchEndpointInitializationOptions() %>" data-search-page="<%: Model.GetSearchPageUrl() %>"></div>
<% } %>
