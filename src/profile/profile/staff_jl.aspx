<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.Staff_Jl" Title="履历" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3><asp:Label ID="lbl_name" runat="server" /></h3>
    <asp:PlaceHolder ID="pl_other" runat="server" Visible="false"><p>健康状况、离职原因及其他需要记录的事项，每行一条。</p></asp:PlaceHolder>
    <p><asp:TextBox ID="txt_contents" runat="server" TextMode="MultiLine" Rows="12" Columns="80" /></p>
    <asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
</asp:Content>
