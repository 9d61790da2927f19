<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.staff_staff_edu2" Title="课程培训记录" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="learning.js"></script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3><asp:Label ID="lbl_name" runat="server" /> 的课程培训记录</h3>
    <p><a href="staff_edu.aspx?staffid=<%=Server.UrlEncode(staffid)%>">培训记录</a>
        | <a href="#" onclick="window.open('add_edu.aspx?staffid=<%=Server.UrlEncode(staffid)%>','pop','width=700,height=500');return false;">添加培训</a></p>
    <table border="1">
        <tr><th>课程编号</th><th>课程名称</th><th>类别</th><th>性质</th><th>日期</th><th>讲师</th><th>地点</th><th></th></tr>
        <asp:Repeater ID="rpt_learning" runat="server">
            <ItemTemplate>
                <tr><td><%# Eval("courseno") %></td><td><a href="learning_course_addedit.aspx?id=<%# Eval("id") %>"><%# Eval("coursename") %></a></td><td><%# Eval("coursetype") %></td><td><%# Eval("types") %></td><td><%# Eval("begintime") %></td><td><%# Eval("teacher") %></td><td><%# Eval("place") %></td>
                    <td><a href="#" onclick="if (confirm('确定删除吗？')) callAndReload('ajax_course/del_courseuser.aspx?id=<%# Eval("recordid") %>');return false;">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
