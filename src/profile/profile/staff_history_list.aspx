<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.staff_history_list" Title="履历" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <ul class="tabs">
        <li class="<%= GetActive("promote") %>"><a href="staff_history_list.aspx?types=promote">异动晋升</a></li>
        <li class="<%= GetActive("edu") %>"><a href="staff_history_list.aspx?types=edu">教育经历</a></li>
        <li class="<%= GetActive("works") %>"><a href="staff_history_list.aspx?types=works">工作经历</a></li>
        <li class="<%= GetActive("tech") %>"><a href="staff_history_list.aspx?types=tech">技术职称</a></li>
        <li class="<%= GetActive("jc") %>"><a href="staff_history_list.aspx?types=jc">奖惩记录</a></li>
        <li class="<%= GetActive("other") %>"><a href="staff_history_list.aspx?types=other">体检记录</a></li>
    </ul>
    <p>
        姓名：<asp:TextBox ID="txt_displayname" runat="server" />
        部门：<asp:TextBox ID="txt_dept" runat="server" />
        关键字：<asp:TextBox ID="txt_key" runat="server" />
        开始日期：<asp:TextBox ID="txt_dt1" runat="server" /> 至 <asp:TextBox ID="txt_dt2" runat="server" />
        <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
        <asp:LinkButton ID="lb_export" runat="server" OnClick="Export">导出Excel</asp:LinkButton>
        <a href="staff_history_import.aspx?types=<%= HttpUtility.UrlEncode(Request.QueryString["types"]) %>">从Excel导入</a>
    </p>
    <asp:ListView ID="lv_lists" runat="server" OnSorting="ListView_Sorting" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate>
            <table border="1" cellspacing="0">
                <tr>
                    <th><asp:LinkButton ID="lb_displayname" runat="server" CommandName="Sort" CommandArgument="displayname">姓名</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_dept" runat="server" CommandName="Sort" CommandArgument="dept">部门</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_status" runat="server" CommandName="Sort" CommandArgument="status">状态</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_from1" runat="server" CommandName="Sort" CommandArgument="from1">开始日期</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_to1" runat="server" CommandName="Sort" CommandArgument="to1">结束日期</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_school" runat="server" CommandName="Sort" CommandArgument="school">学校/公司/原部门</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_company" runat="server" CommandName="Sort" CommandArgument="company">院系/部门/新部门</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_degree" runat="server" CommandName="Sort" CommandArgument="degree">学历/原职务</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_majorin" runat="server" CommandName="Sort" CommandArgument="majorin">专业/新职务</asp:LinkButton></th>
                    <th>备注</th>
                </tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><a href="staff_staff_history.aspx?staffid=<%# Eval("staffid") %>"><%# Eval("displayname") %></a> <%# Eval("title") %></td>
                <td><%# Eval("dept") %></td>
                <td><%# Eval("status") %></td>
                <td><%# Eval("from1", "{0:yyyy-MM-dd}") %></td>
                <td><%# Eval("to1", "{0:yyyy-MM-dd}") %></td>
                <td><%# Eval("school") %></td>
                <td><%# Eval("company") %></td>
                <td><%# Eval("degree") %></td>
                <td><%# Eval("majorin") %></td>
                <td><%# Eval("note") %></td>
            </tr>
        </ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
</asp:Content>
