<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelTab" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-tab" data-options="<%: Model.InitializationOptions %>"><%: Model.TabCaption %></div>
<% } %>
