<%@ Page Language="C#" MasterPageFile="setting.master" AutoEventWireup="true" ValidateRequest="false" Inherits="profile.profile.Edit_Email_Template" Title="邮件模板" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>邮件模板</h3>
    <asp:TextBox ID="txt_code" runat="server" TextMode="MultiLine" Rows="20" Columns="100" />
    <p><asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btnsave_Click" /></p>
</asp:Content>
