<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelSort" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-sort" data-sort-criteria="<%: Model.Criteria %>"><%: Model.Title %></div>
<% } %>
