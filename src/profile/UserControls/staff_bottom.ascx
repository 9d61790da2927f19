<%@ Control Language="C#" AutoEventWireup="true" Inherits="profile.UserControls.staff_bottom" %>
<asp:PlaceHolder ID="pl_nextprev" runat="server">
    <p>上一个：<asp:HyperLink ID="hl_prev" runat="server" /> | 第 <asp:Literal ID="lt_current" runat="server" /> / <asp:Literal ID="lt_total" runat="server" /> 个 | 下一个：<asp:HyperLink ID="hl_next" runat="server" /></p>
</asp:PlaceHolder>
