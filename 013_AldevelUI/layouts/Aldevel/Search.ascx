<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelSearch" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-search" data-options="<%: Model.GetJavaScriptInitializationOptions() %>"></div>
<% } %>
