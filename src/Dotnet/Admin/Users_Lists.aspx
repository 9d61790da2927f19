<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.Users_Lists" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>用户管理</title>
    <script type="text/javascript">
        function openChecked(url) {
            var ids = [], boxes = document.getElementsByName('hf_ids');
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
            if (ids.length == 0) { alert('请先选择用户'); return; }
            window.open(url + ids.join(','));
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <p><a href="Users_EditUser.aspx" target="_blank">添加用户</a> | <a href="Users_Role.aspx">角色管理</a> | <a href="Users_Dept.aspx">部门管理</a>
            | <a href="Users_Query.aspx?t=dept">按部门查看</a> | <a href="Users_Query.aspx?t=role">按角色查看</a>
            | <a href="User_Export_Data.aspx?types=users">导出用户</a> | <a href="Users_Import_Data.aspx?types=users">导入用户</a>
            | <a href="Imports_AD_Users.aspx">从AD导入用户</a> | <a href="Imports_AD_Users2.aspx">从LDAP路径导入用户</a> | <a href="Users_Imports_AD_Dept.aspx">从AD导入部门</a>
            | <a href="Users_Dept_Reset.aspx">按用户重建部门</a> | <a href="Users_Xfpinyin.aspx">修复拼音</a></p>
        <p>用户名：<asp:TextBox ID="txt_username" runat="server" /> 部门：<asp:DropDownList ID="ddl_dept" runat="server" />
            <asp:Button ID="btnsearch" runat="server" Text="查询" OnClick="btnsearch_Click" /></p>
        <p><asp:LinkButton ID="btn_del" runat="server" OnClick="btn_del_Click" OnClientClick="return confirm('确定删除选中的用户吗？');">删除选中</asp:LinkButton>
            | <a href="javascript:openChecked('Users_SetRight.aspx?uids=')">设置选中用户的角色</a> | <a href="javascript:openChecked('User_MoveDept.aspx?uids=')">转移选中用户的部门</a></p>
        <asp:ListView ID="ListView1" runat="server" DataSourceID="SqlDataSource1">
            <LayoutTemplate>
                <table>
                    <tr><th></th><th>用户名</th><th>显示名</th><th>部门</th><th>邮件</th><th>电话</th><th></th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><input type="checkbox" name="hf_ids" value="<%# Eval("uid") %>" /></td>
                    <td><%# Eval("username") %></td>
                    <td><%# Eval("displayname") %></td>
                    <td><%# Eval("department") %></td>
                    <td><%# Eval("email") %></td>
                    <td><%# Eval("tel") %></td>
                    <td><a href="Users_EditUser.aspx?id=<%# Eval("uid") %>" target="_blank">编辑</a> <a href="Users_SetRight.aspx?id=<%# Eval("uid") %>" target="_blank">角色</a></td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>没有找到用户。</EmptyDataTemplate>
        </asp:ListView>
        <asp:DataPager ID="DataPager1" runat="server" PagedControlID="ListView1" PageSize="20">
            <Fields><asp:NumericPagerField /></Fields>
        </asp:DataPager>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" CancelSelectOnNullParameter="false"
            SelectCommand="select uid, username, displayname, department, email, tel from users_users where (username like '%' + @username + '%' or displayname like '%' + @username + '%') and (@department = '' or department = @department) order by uid desc">
            <SelectParameters>
                <asp:ControlParameter Name="username" ControlID="txt_username" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" />
                <asp:ControlParameter Name="department" ControlID="ddl_dept" PropertyName="SelectedValue" Type="String" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:SqlDataSource>
    </form>
</body>
</html>
