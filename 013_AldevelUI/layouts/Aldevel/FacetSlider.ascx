<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelFacetSlider" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-facet-slider" data-options="<%: Model.GetJavaScriptInitializationOptions() %>"></div>
<% } %>
