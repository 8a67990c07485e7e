<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelUserContext" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-user-context" data-context="<%: Model.GetJavaScriptContext() %>"></div>
<% } %>
