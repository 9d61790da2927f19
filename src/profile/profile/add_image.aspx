<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.add_image" Title="上传照片" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>照片：<asp:FileUpload ID="FileUpload1" runat="server" /></p>
    <p>说明：<asp:TextBox ID="txt_note" runat="server" /></p>
    <asp:Button ID="btn_upload" runat="server" Text="上传" OnClick="btn_upload_Click" />
</asp:Content>
