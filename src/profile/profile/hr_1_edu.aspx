<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.hr_1_edu" Title="履历" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td><asp:Label ID="lbl_from1text" runat="server" Text="开始日期" /></td><td><asp:TextBox ID="from1" runat="server" /></td></tr>
        <tr><td>结束日期</td><td><asp:TextBox ID="to1" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbl_school" runat="server" Text="学校/公司" /></td><td><asp:TextBox ID="school" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbl_company" runat="server" Text="院系/部门" /></td><td><asp:TextBox ID="company" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbl_degree" runat="server" Text="学历/职务" /></td><td><asp:TextBox ID="degree" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbl_majorin" runat="server" Text="专业" /></td><td><asp:TextBox ID="majorin" runat="server" /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="note" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td>附件1</td><td><asp:FileUpload ID="f1" runat="server" /></td></tr>
        <tr><td>附件2</td><td><asp:FileUpload ID="f2" runat="server" /></td></tr>
    </table>
    <p><asp:CheckBox ID="cb_autoupdate" runat="server" Text="同时更新员工档案" Visible="false" />
        <a id="intro" runat="server" visible="false">（教育经历更新毕业院校、专业、学历；异动晋升更新部门和职务，新部门须在部门列表里）</a></p>
    <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
    <asp:Button ID="btn_update" runat="server" Text="更新" OnClick="btn_update_Click" />
</asp:Content>
