<%@ Page Language="C#" MasterPageFile="learning.Master" AutoEventWireup="true" Inherits="profile.profile.learning_course" Title="课程日历" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/learning_js.aspx?index=2"></script>
    <h3><%=year%>年<%=month%>月 课程日历</h3>
    <asp:Button ID="btn_prev" runat="server" Text="上一月" OnClick="btn_prev_Click" />
    <asp:Button ID="btn_next" runat="server" Text="下一月" OnClick="btn_next_Click" />
    <div id="cal"></div>
    <script>drawCalendar(<%=year%>, <%=month%>, function (r) { return 'learning_course_addedit.aspx?id=' + r.cid; });</script>
</asp:Content>
