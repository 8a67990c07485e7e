<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelDistanceResources" %>
<%= new Aldevel.UI.Extensions.AldevelMvcHelper().RenderErrorSummary(GetConfigurationReport()) %>
<% if (Model.IsConfigured) { %>
<div id="<%: Model.Id %>" class="aldevel-distance-resources" data-distance-field="<%: Model.DistanceFieldName %>" data-latitude-field="<%: Model.LatitudeField %>" data-longitude-field="<%: Model.LongitudeField %>" data-user-latitude="<%: Model.UserLatitude %>" data-user-longitude="<%: Model.UserLongitude %>" data-geolocation-providers="<%: Model.GeolocationProviders %>" data-google-api-key="<%: Model.GoogleAPIKey %>"></div>
<% } %>
