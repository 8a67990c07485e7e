<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelFacet" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-facet" data-options="<%: Model.GetJavaScriptInitializationOptions() %>"></div>
<% } %>
