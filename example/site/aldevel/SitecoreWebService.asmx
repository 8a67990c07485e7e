<%@ WebService Class="Aldevel.Connectors.Sitecore2.SitecoreWebService.SitecoreWebService, Aldevel.Connectors.Sitecore2.SitecoreWebService" %>
