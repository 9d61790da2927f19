<%@ Page Language="C#" MasterPageFile="learning.Master" AutoEventWireup="true" Inherits="profile.profile.learning_learning_users" Title="参训人员" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/learning_js.aspx?index=0"></script>
    <p><a href="#" onclick="window.open('Pop_courseuser.2.aspx?lid=<%=Server.UrlEncode(Request.QueryString["lid"])%>','pop','width=700,height=500');return false;">添加参训人员</a>
        | <a href="notlearning_userbylid.2.aspx?lid=<%=Server.UrlEncode(Request.QueryString["lid"])%>">未参训人员</a>
        | <input type="button" value="删除选中" onclick="var ids = checkedIds('cb_id'); if (ids != '' && confirm('确定删除吗？')) callAndReload('ajax_course/del_courseuser.aspx?id=' + ids);" /></p>
    <p>部门：<asp:DropDownList ID="ddl_dept" runat="server"><asp:ListItem Value="">==所有部门==</asp:ListItem></asp:DropDownList>
        姓名：<asp:TextBox ID="txt_username" runat="server" />
        <asp:Button ID="btn_search" runat="server" Text="查询" /></p>
    <asp:ListView ID="lv_member" runat="server" DataSourceID="SqlDataSource1">
        <LayoutTemplate>
            <table border="1">
                <tr><th></th><th>员工号</th><th>姓名</th><th>账号</th><th>部门</th><th>职位</th><th>课程编号</th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr><td><input type="checkbox" name="cb_id" value="<%# Eval("id") %>" /></td><td><%# Eval("staffcode") %></td><td><%# Eval("displayname") %></td><td><%# Eval("username") %></td><td><%# Eval("dept") %></td><td><%# Eval("title") %></td><td><%# Eval("cno") %></td></tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有参训人员</EmptyDataTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_member" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select id, uid, cno, username, displayname, dept, title, staffcode from hr_course_users where lid=@lid and (@dept='' or dept=@dept) and displayname like '%'+@username+'%' order by dept, staffcode">
        <SelectParameters>
            <asp:QueryStringParameter Name="lid" QueryStringField="lid" Type="Int32" DefaultValue="0" />
            <asp:ControlParameter Name="dept" ControlID="ddl_dept" PropertyName="SelectedValue" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="username" ControlID="txt_username" PropertyName="Text" ConvertEmptyStringToNull="false" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
