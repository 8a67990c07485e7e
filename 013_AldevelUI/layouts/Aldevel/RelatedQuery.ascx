<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelRelatedQuery" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-related-query" data-options="<%: Model.GetJavaScriptInitializationOptions() %>"><%: Model.Title %></div>
<% } %>
