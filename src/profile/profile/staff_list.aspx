<%@ Page Language="C#" MasterPageFile="staff.master" AutoEventWireup="true" Inherits="profile.profile.staff_list" Title="员工列表" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p>
        员工总数 <asp:Literal ID="lt_total" runat="server" /> |
        正式 <asp:Literal ID="lt_quanzhi" runat="server" /> |
        试用 <asp:Literal ID="lt_shiyong" runat="server" /> |
        实习 <asp:Literal ID="lt_shixi" runat="server" /> |
        <a href="staff_birthday.aspx">今日生日</a> <asp:Literal ID="lt_shengri" runat="server" /> |
        合同到期 <asp:Literal ID="lt_hetongdaoqi" runat="server" />
    </p>
    <p>
        <asp:PlaceHolder ID="pl_dept" runat="server">
            部门：<asp:TextBox ID="txt_dept_name" runat="server" />
            部门编号（多个用;分隔，0为全部）：<asp:TextBox ID="txt_dept_key" runat="server" Text="0" />
        </asp:PlaceHolder>
        姓名：<asp:TextBox ID="txt_displayname" runat="server" />
        职称：<asp:DropDownList ID="ddl_position" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddl_position_SelectedIndexChanged"><asp:ListItem Value="">==职称==</asp:ListItem></asp:DropDownList>
        学历：<asp:DropDownList ID="ddl_study" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddl_study_SelectedIndexChanged"><asp:ListItem Value="">==学历==</asp:ListItem></asp:DropDownList>
        状态：<asp:DropDownList ID="ddl_status" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_status_SelectedIndexChanged">
            <asp:ListItem Value="">==状态==</asp:ListItem>
            <asp:ListItem>在职</asp:ListItem>
            <asp:ListItem>离职</asp:ListItem>
            <asp:ListItem>返聘</asp:ListItem>
        </asp:DropDownList>
        性别：<asp:DropDownList ID="ddl_sex" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_sex_SelectedIndexChanged">
            <asp:ListItem Value="">==性别==</asp:ListItem>
            <asp:ListItem>男</asp:ListItem>
            <asp:ListItem>女</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>
        入职日期：<asp:TextBox ID="txt_joinin1" runat="server" /> - <asp:TextBox ID="txt_joinin2" runat="server" />
        离职日期：<asp:TextBox ID="txt_leavedate1" runat="server" /> - <asp:TextBox ID="txt_leavedate2" runat="server" />
        合同到期：<asp:TextBox ID="txt_htend1" runat="server" /> - <asp:TextBox ID="txt_htend2" runat="server" />
        <asp:Button ID="search" runat="server" Text="查询" OnClick="search_Click" />
        <asp:Button ID="export" runat="server" Text="导出Excel" OnClick="export_Click" />
    </p>
    <p>
        <a href="staff_staff_addeditprofile.aspx">新增员工</a> |
        <a href="javascript:batch('ajax_profile/change_status.aspx?id=')">修改状态</a> |
        <a href="javascript:batch('ajax_profile/change.aspx?id=')">用工性质</a> |
        <a href="javascript:batch('ajax_profile/changeDept.aspx?id=')">调整部门</a> |
        <a href="javascript:batch('resetpwd.aspx?id=')">重置自助密码</a> |
        <a href="javascript:batch('ajax_profile/profile_op.ashx?t=del&id=', true)">删除</a> |
        <a href="javascript:batch('ajax_profile/del_staff.aspx?t=del&id=', true)">彻底删除</a>
    </p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate>
            <table class="list">
                <tr><th></th><th>员工号</th><th>姓名</th><th>英文名</th><th>性别</th><th>部门</th><th>职位</th><th>职称</th><th>职级</th><th>学历</th><th>电话</th><th>生日</th><th>入职日期</th><th>合同到期</th><th>用工性质</th><th>状态</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><input type="checkbox" class="staffid" value="<%# Eval("staffid") %>" /></td>
                <td><%# HttpUtility.HtmlEncode(Eval("staffcode")) %></td>
                <td><a href="staff_staff_addeditprofile.aspx?staffid=<%# Eval("staffid") %>"><%# HttpUtility.HtmlEncode(Eval("displayname")) %></a></td>
                <td><%# HttpUtility.HtmlEncode(Eval("enname")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("sex")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("fulldeptname")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("title")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("position")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("rank")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("study")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("tel")) %></td>
                <td><%# FormatDate(Eval("birthday")) %></td>
                <td><%# FormatDate(Eval("joinin")) %></td>
                <td><%# FormatDate(Eval("expireto")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("prop")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("status")) %></td>
                <td><a href="Staff_View.aspx?staffid=<%# Eval("staffid") %>" target="_blank">查看</a> <a href="print.aspx?staffid=<%# Eval("staffid") %>" target="_blank">打印</a> <a href="print.aspx?staffid=<%# Eval("staffid") %>&amp;filetype=doc" target="_blank">导出Word</a></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate><p>没有员工</p></EmptyDataTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
</asp:Content>
