<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelDistanceFacetSlider" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-distance-facet-slider" data-options="<%: Model.GetJavaScriptInitializationOptions() %>"></div>
<% } %>
