<%@ Page Language="C#" MasterPageFile="joinleave.Master" AutoEventWireup="true" Inherits="profile.profile.joinleave_treading" Title="入职离职趋势" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3><asp:TextBox ID="txt_year" runat="server" ReadOnly="true" Width="40" /> 年入职离职趋势</h3>
    <p>工作城市：<asp:TextBox ID="txt_workcity" runat="server" /></p>
    <p>年份：<asp:RadioButtonList ID="rbl_years" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbl_years_SelectedIndexChanged" /></p>
    <table border="1" cellspacing="0">
        <tr><th>月份</th><th>入职人数</th><th>离职人数</th></tr>
        <% for (int m = 1; m <= 12; m++) { %>
        <tr><td><%=m%>月</td><td><%=GetJoininCount(m)%></td><td><%=GetLeaveCount(m)%></td></tr>
        <% } %>
    </table>
</asp:Content>
