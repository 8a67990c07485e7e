<%@ Control Language="C#" AutoEventWireup="true" Inherits="Aldevel.UI.AldevelSearchResources" %>
<asp:PlaceHolder ID="PHPageEditor" runat="server"></asp:PlaceHolder>
