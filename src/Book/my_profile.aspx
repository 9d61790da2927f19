<%@ Page Language="C#" AutoEventWireup="true" Inherits="Book.MyProfile" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>我的账户</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>我的账户</h2>
        <p>用户名：<asp:TextBox ID="username" runat="server" ReadOnly="true" /></p>
        <p>新密码：<asp:TextBox ID="password" runat="server" TextMode="Password" />（不修改请留空）</p>
        <p>显示名：<asp:TextBox ID="txt_displayname" runat="server" /></p>
        <p>邮件：<asp:TextBox ID="email" runat="server" /></p>
        <p>部门：<asp:TextBox ID="department" runat="server" /></p>
        <p>电话：<asp:TextBox ID="tel" runat="server" /> 传真：<asp:TextBox ID="fax" runat="server" /> 手机：<asp:TextBox ID="mobile" runat="server" /></p>
        <p>办公室：<asp:TextBox ID="office" runat="server" /> 职务：<asp:TextBox ID="txt_title" runat="server" /> 员工号：<asp:TextBox ID="txt_staffcode" runat="server" /></p>
        <p>性别：<asp:DropDownList ID="ddl_sex" runat="server">
            <asp:ListItem Value=""></asp:ListItem>
            <asp:ListItem Value="男">男</asp:ListItem>
            <asp:ListItem Value="女">女</asp:ListItem>
        </asp:DropDownList></p>
        <p>头像：<asp:TextBox ID="image_small" runat="server" /></p>
        <p>自我简介：<asp:TextBox ID="txt_intro" runat="server" TextMode="MultiLine" /></p>
        <p><asp:CheckBox ID="cb_issec" runat="server" Text="秘书" /> <asp:CheckBox ID="cb_ismgr" runat="server" Text="经理" /> <asp:CheckBox ID="cb_isstaff" runat="server" Text="员工" /></p>
        <asp:Button ID="submit" runat="server" Text="保存" OnClick="submit_Click" />
    </form>
</body>
</html>
