<%@ Page Language="C#" MasterPageFile="joinleave.Master" AutoEventWireup="true" Inherits="profile.profile.staff_data_leave" Title="入职离职月度统计" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3><asp:TextBox ID="txt_year" runat="server" ReadOnly="true" Width="40" /> 年入职离职月度统计</h3>
    <p>年份：<asp:RadioButtonList ID="rbl_years" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbl_years_SelectedIndexChanged" /></p>
    <table border="1" cellspacing="0">
        <tr><th>月份</th><th>入职人数</th><th>离职人数</th></tr>
        <% for (int m = 1; m <= 12; m++) { %>
        <tr><td><%=m%>月</td><td><%=GetJoininCount(m)%></td><td><%=GetLeaveCount(m)%></td></tr>
        <% } %>
    </table>
    <div id="charts"></div>
    <script>
        // The year's joiners and leavers by group, from ajax_profile/staff_leave.aspx.
        $.each({ joindept: '入职部门', joinstudy: '入职学历', joinprovince2: '入职籍贯', joinsex: '入职性别', leavedept: '离职部门', leavereason: '离职原因' }, function (t, name) {
            var box = $('<div><h4>' + name + '</h4></div>').appendTo('#charts');
            $.getJSON('ajax_profile/staff_leave.aspx?t=' + t + '&year=<%=rbl_years.Text%>', function (rows) {
                $.each(rows, function (i, r) { box.append($('<div>').text((r.name || '未填') + '：' + r.value)); });
            });
        });
    </script>
</asp:Content>
