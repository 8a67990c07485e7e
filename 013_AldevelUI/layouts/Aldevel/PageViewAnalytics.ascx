<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelPageViewAnalytics" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-page-view-analytics" data-custom-metadata="<%: Model.GetJavaScriptPageViewCustomMetadata() %>"></div>
<% } %>
