<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelFieldsResources" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-fields-resources" data-external-fields="<%: Model.GetExternalFieldsAsJson() %>"></div>
<% } %>
