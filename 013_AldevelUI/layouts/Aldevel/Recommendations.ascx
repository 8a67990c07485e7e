<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelRecommendations" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-recommendations" data-rest-uri="<%: Model.RestUri %>" data-filter-expression="<%: Model.FilterExpression %>" data-number-of-recommendations="<%: Model.NumberOfRecommendations %>" data-pipeline="<%: Model.RecommendationsPipeline %>"><%: Model.Title %></div>
<% } %>
