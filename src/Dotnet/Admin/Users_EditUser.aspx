<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.Users_EditUser" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>用户资料</title>
    <script type="text/javascript">
        function ResetImg(small, big) {
            document.getElementById('image_small').value = small;
            document.getElementById('img_small').src = small;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <p>用户名：<asp:TextBox ID="username" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="username" ErrorMessage="请输入用户名" /></p>
        <asp:PlaceHolder ID="pl_pwd" runat="server">
            <p>密码：<asp:TextBox ID="password" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" /></p>
        </asp:PlaceHolder>
        <p>显示名：<asp:TextBox ID="displayname" runat="server" /></p>
        <p>邮件：<asp:TextBox ID="email" runat="server" /></p>
        <p>部门：<asp:TextBox ID="department" runat="server" /></p>
        <p>电话：<asp:TextBox ID="tel" runat="server" /> 传真：<asp:TextBox ID="fax" runat="server" /> 手机：<asp:TextBox ID="mobile" runat="server" /></p>
        <p>办公室：<asp:TextBox ID="office" runat="server" /> 职务：<asp:TextBox ID="title" runat="server" /> 员工号：<asp:TextBox ID="staffcode" runat="server" /></p>
        <p>性别：<asp:DropDownList ID="sex" runat="server">
            <asp:ListItem Value=""></asp:ListItem>
            <asp:ListItem Value="男">男</asp:ListItem>
            <asp:ListItem Value="女">女</asp:ListItem>
        </asp:DropDownList></p>
        <p>头像：<img id="img_small" src="" alt="" /> <asp:TextBox ID="image_small" runat="server" />
            <a href="javascript:void(0)" onclick="window.open('upload.aspx')">上传头像</a></p>
        <p>自我简介：<asp:TextBox ID="intro" runat="server" TextMode="MultiLine" /></p>
        <p><asp:CheckBox ID="issec" runat="server" Text="秘书" /> <asp:CheckBox ID="ismgr" runat="server" Text="经理" /> <asp:CheckBox ID="isstaff" runat="server" Text="员工" /></p>
        <asp:Button ID="add" runat="server" Text="添加" OnClick="add_Click" />
        <asp:Button ID="update" runat="server" Text="更新" OnClick="update_Click" />
        <asp:Button ID="del" runat="server" Text="删除" OnClick="del_Click" CausesValidation="false" OnClientClick="return confirm('确定删除该用户吗？');" />
    </form>
</body>
</html>
