<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.Pop_LeaveReason" Title="离职原因" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>主动离职：<asp:Repeater ID="rpt_zd" runat="server"><ItemTemplate><a href="javascript:void(0)" onclick="document.getElementById('txt_reason').value = this.innerHTML"><%#Container.DataItem%></a> </ItemTemplate></asp:Repeater></p>
    <p>被动离职：<asp:Repeater ID="rpt_bd" runat="server"><ItemTemplate><a href="javascript:void(0)" onclick="document.getElementById('txt_reason').value = this.innerHTML"><%#Container.DataItem%></a> </ItemTemplate></asp:Repeater></p>
    <p>离职原因：<asp:TextBox ID="txt_reason" runat="server" ClientIDMode="Static" /></p>
    <asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
</asp:Content>
