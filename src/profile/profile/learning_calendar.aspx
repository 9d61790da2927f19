<%@ Page Language="C#" MasterPageFile="learning.Master" AutoEventWireup="true" Inherits="profile.profile.learning_calendar" Title="培训日历" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/learning_config_js.aspx?index=0"></script>
    <h3><%=year%>年<%=month%>月 培训日历</h3>
    <asp:Button ID="btn_prev" runat="server" Text="上一月" OnClick="btn_prev_Click" />
    <asp:Button ID="btn_next" runat="server" Text="下一月" OnClick="btn_next_Click" />
    <a href="Pdf_Action.aspx?t=learning_calendar&amp;dt=<%=dt.ToString("yyyy-MM-dd")%>">导出PDF</a>
    <a href="print_calendar.aspx?dt=<%=dt.ToString("yyyy-MM-dd")%>" target="_blank">打印</a>
    <p>课程编号 <input id="op_courseno" /> 日期 <input id="op_day" value="<%=dt.ToString("yyyy-MM-dd")%>" />
        <input type="button" value="排课" onclick="callAndReload('ajax/course_op.aspx?courseno=' + encodeURIComponent(document.getElementById('op_courseno').value) + '&day=' + document.getElementById('op_day').value + '&name=add')" />
        <input type="button" value="取消排课" onclick="callAndReload('ajax/course_op.aspx?courseno=' + encodeURIComponent(document.getElementById('op_courseno').value) + '&day=' + document.getElementById('op_day').value + '&name=del')" /></p>
    <div id="cal"></div>
    <script>drawCalendar(<%=year%>, <%=month%>, function (r) { return 'learning_detail_userbylid.aspx?lid=' + r.cid; });</script>
</asp:Content>
