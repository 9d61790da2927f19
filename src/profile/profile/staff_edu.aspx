<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.staff_staff_edu" Title="培训记录" %>
<%@ Register Src="~/UserControls/staff_bottom.ascx" TagPrefix="uc" TagName="staff_bottom" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3><asp:Label ID="lbl_name" runat="server" /> 的培训记录</h3>
    <p><a href="staff_edu.2.aspx?staffid=<%=staffid%>">课程培训记录</a></p>
    <table border="1">
        <tr><th>课程编号</th><th>课程名称</th><th>类别</th><th>性质</th><th>日期</th><th>讲师</th><th>地点</th></tr>
        <asp:Repeater ID="rpt_learning" runat="server">
            <ItemTemplate>
                <tr><td><%# Eval("courseno") %></td><td><%# Eval("coursename") %></td><td><%# Eval("coursetype") %></td><td><%# Eval("types") %></td><td><%# Eval("begintime") %></td><td><%# Eval("teacher") %></td><td><%# Eval("place") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <uc:staff_bottom ID="staff_bottom" runat="server" />
</asp:Content>
