<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.staff_staff_scan_add" Title="上传文档" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>类型：<asp:RadioButtonList ID="rbl_types" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem>身份证</asp:ListItem>
        <asp:ListItem>学历证书</asp:ListItem>
        <asp:ListItem>劳动合同</asp:ListItem>
        <asp:ListItem>其他</asp:ListItem>
    </asp:RadioButtonList><asp:RequiredFieldValidator ID="rf" runat="server" ControlToValidate="rbl_types" ErrorMessage="请选择类型" Display="Dynamic" /></p>
    <p>文件：<asp:FileUpload ID="FileUpload1" runat="server" /></p>
    <p>名称：<asp:TextBox ID="txt_name" runat="server" /></p>
    <asp:Button ID="Button1" runat="server" Text="上传" OnClick="btn_upload_Click" />
</asp:Content>
