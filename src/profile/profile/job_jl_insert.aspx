<%@ Page Language="C#" MasterPageFile="job.Master" AutoEventWireup="true" Inherits="profile.profile.job_jl_insert" Title="上传简历" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p>上传人：<asp:TextBox ID="txt_opname" runat="server" ReadOnly="true" />
        简历来源：<asp:DropDownList ID="ddl_jlsource" runat="server" /></p>
    <p>简历1：<asp:FileUpload ID="fu1" runat="server" /> 备注 <asp:TextBox ID="txt_filename1" runat="server" /></p>
    <p>简历2：<asp:FileUpload ID="fu2" runat="server" /> 备注 <asp:TextBox ID="txt_filename2" runat="server" /></p>
    <asp:Button ID="btn_upload" runat="server" Text="上传" OnClick="btn_upload_Click" />
</asp:Content>
