<%@ Page Language="C#" MasterPageFile="learning.Master" AutoEventWireup="true" Inherits="profile.profile.learning_detail_search" Title="参训查询" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/learning_config_js.aspx?index=1"></script>
    <p>课程：<asp:TextBox ID="txt_coursename" runat="server" /> 姓名：<asp:TextBox ID="txt_name" runat="server" />
        日期：<asp:TextBox ID="txt_from" runat="server" /> 至 <asp:TextBox ID="txt_to" runat="server" />
        <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" /></p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate>
            <table border="1">
                <tr><th>日期</th><th>课程编号</th><th>课程名称</th><th>课时</th><th>讲师</th><th>部门</th><th>账号</th><th>姓名</th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr><td><%# DtHelper.FormatDt(Eval("datetime")) %></td><td><%# Eval("courseno") %></td><td><%# Eval("coursename") %></td><td><%# Eval("during") %></td><td><%# Eval("teacher") %></td><td><%# Eval("dept") %></td><td><%# Eval("username") %></td><td><a href="staff_edu.aspx?staffid=<%# Eval("staffid") %>"><%# Eval("displayname") %></a></td></tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有记录</EmptyDataTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
</asp:Content>
