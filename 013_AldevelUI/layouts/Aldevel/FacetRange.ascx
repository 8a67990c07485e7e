<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelFacetRange" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-facet-range" data-options="<%: Model.GetJavaScriptInitializationOptions() %>"></div>
<% } %>
