<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelOmniboxResultList" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-omnibox-result-list" data-header-title="<%: Model.HeaderTitle %>" data-number-of-results="<%: Model.NumberOfResults %>" data-additional-expression="<%: Model.AdditionalExpression %>"></div>
<% } %>
