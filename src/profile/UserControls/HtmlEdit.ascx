<%@ Control Language="C#" AutoEventWireup="true" Inherits="helpdesk.helpdesk.HtmlEdit" %>
<asp:Panel ID="pnlmodule" runat="server" Visible="false"></asp:Panel>
<asp:TextBox ID="content" runat="server" TextMode="MultiLine" />
