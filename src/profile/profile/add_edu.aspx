<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.add_edu" Title="选择课程" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="learning.js"></script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>课程：<asp:TextBox ID="txt_key" runat="server" /> <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" /></p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate>
            <table border="1">
                <tr><th>课程编号</th><th>课程名称</th><th>日期</th><th>组织部门</th><th>频次</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr><td><%# Eval("courseno") %></td><td><%# Eval("coursename") %></td><td><%# DtHelper.FormatDt(Eval("coursedate")) %></td><td><%# Eval("organize") %></td><td><%# Eval("freq") %></td>
                <td><a href="#" onclick="callAndReload('ajax_course/addcourse.aspx?lid=<%# Eval("id") %>&amp;staffid=<%# Server.UrlEncode(Request.QueryString["staffid"]) %>&amp;courseno=<%# Server.UrlEncode(Eval("courseno") + "") %>', window.opener);window.close();return false;">选择</a></td></tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有课程</EmptyDataTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
</asp:Content>
