<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.mylearning" Title="我的培训" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>我的培训记录</h3>
    <table border="1">
        <tr><th>课程编号</th><th>课程名称</th><th>类别</th><th>性质</th><th>日期</th><th>讲师</th><th>地点</th></tr>
        <asp:Repeater ID="rpt_learning" runat="server">
            <ItemTemplate>
                <tr><td><%# Eval("courseno") %></td><td><%# Eval("coursename") %></td><td><%# Eval("coursetype") %></td><td><%# Eval("types") %></td><td><%# Eval("begintime") %></td><td><%# Eval("teacher") %></td><td><%# Eval("place") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
