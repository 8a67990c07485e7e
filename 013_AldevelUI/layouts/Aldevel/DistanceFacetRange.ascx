<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelDistanceFacetRange" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-distance-facet-range" data-options="<%: Model.GetJavaScriptInitializationOptions() %>"></div>
<% } %>
