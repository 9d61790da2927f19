<%@ Page Language="C#" MasterPageFile="learning.Master" AutoEventWireup="true" Inherits="profile.profile.learning_detail_userbylid" Title="参训人员" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p><a href="#" onclick="window.open('Pop_courseuser.aspx?lid=<%=Server.UrlEncode(Request.QueryString["lid"])%>','pop','width=700,height=500');return false;">添加参训人员</a>
        | <a href="notlearning_userbylid.aspx?lid=<%=Server.UrlEncode(Request.QueryString["lid"])%>">未参训人员</a>
        | <a href="learning_detail_edit.aspx?id=<%=Server.UrlEncode(Request.QueryString["lid"])%>">修改培训</a></p>
    <p>部门：<asp:DropDownList ID="ddl_dept" runat="server" AutoPostBack="true"><asp:ListItem Value="">==所有部门==</asp:ListItem></asp:DropDownList></p>
    <asp:ListView ID="lv_users" runat="server" DataSourceID="sds_users">
        <LayoutTemplate>
            <table border="1">
                <tr><th>员工号</th><th>姓名</th><th>部门</th><th>职位</th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr><td><%# Eval("staffcode") %></td><td><%# Eval("displayname") %></td><td><%# Eval("dept") %></td><td><%# Eval("title") %></td></tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有参训人员</EmptyDataTemplate>
    </asp:ListView>
    <asp:SqlDataSource ID="sds_users" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select hr_profiles.staffid, staffcode, displayname, dept, title from hr_learning_users inner join hr_profiles on hr_learning_users.uid=hr_profiles.staffid where hr_learning_users.lid=@lid and (@dept='' or dept=@dept) order by dept, staffcode">
        <SelectParameters>
            <asp:QueryStringParameter Name="lid" QueryStringField="lid" Type="Int32" DefaultValue="0" />
            <asp:ControlParameter Name="dept" ControlID="ddl_dept" PropertyName="SelectedValue" ConvertEmptyStringToNull="false" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
