<%@ Page Language="C#" MasterPageFile="staff.master" AutoEventWireup="true" Inherits="profile.profile.profile_staff_list" Title="员工查询" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p>
        部门：<asp:TextBox ID="txt_dept" runat="server" />
        姓名/英文名/手机：<asp:TextBox ID="txt_displayname" runat="server" />
        性别：<asp:DropDownList ID="ddl_sex" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_sex_SelectedIndexChanged">
            <asp:ListItem Value="">==性别==</asp:ListItem>
            <asp:ListItem>男</asp:ListItem>
            <asp:ListItem>女</asp:ListItem>
        </asp:DropDownList>
        状态：<asp:DropDownList ID="ddl_status" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Ddl_Bind">
            <asp:ListItem Value="">==状态==</asp:ListItem>
            <asp:ListItem>在职</asp:ListItem>
            <asp:ListItem>离职</asp:ListItem>
            <asp:ListItem>全职与兼职</asp:ListItem>
            <asp:ListItem>全职</asp:ListItem>
            <asp:ListItem>兼职</asp:ListItem>
        </asp:DropDownList>
        学历：<asp:DropDownList ID="ddl_study" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="Ddl_Bind"><asp:ListItem Value="">==学历==</asp:ListItem></asp:DropDownList>
        职称：<asp:DropDownList ID="ddl_position" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="Ddl_Bind"><asp:ListItem Value="">==职称==</asp:ListItem></asp:DropDownList>
        婚姻：<asp:DropDownList ID="ddl_marry" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Ddl_Bind">
            <asp:ListItem Value="">==婚姻==</asp:ListItem>
            <asp:ListItem>未婚</asp:ListItem>
            <asp:ListItem>已婚</asp:ListItem>
        </asp:DropDownList>
        子女：<asp:DropDownList ID="ddl_haschild" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Ddl_Bind">
            <asp:ListItem Value="">==子女==</asp:ListItem>
            <asp:ListItem>有</asp:ListItem>
            <asp:ListItem>无</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>
        入职日期：<asp:TextBox ID="txt_joinin1" runat="server" /> - <asp:TextBox ID="txt_joinin2" runat="server" />
        离职日期：<asp:TextBox ID="txt_leavedate1" runat="server" /> - <asp:TextBox ID="txt_leavedate2" runat="server" />
        合同到期：<asp:TextBox ID="txt_htend1" runat="server" /> - <asp:TextBox ID="txt_htend2" runat="server" />
    </p>
    <p>
        年龄：<asp:TextBox ID="txt_age1" runat="server" /> - <asp:TextBox ID="txt_age2" runat="server" />
        本公司年限：<asp:TextBox ID="txt_workyear1" runat="server" /> - <asp:TextBox ID="txt_workyear2" runat="server" />
        工作城市：<asp:TextBox ID="txt_workcity" runat="server" />
        <asp:Button ID="search" runat="server" Text="查询" OnClick="search_Click" />
        <asp:Button ID="btn_export" runat="server" Text="导出Excel" OnClick="btn_export_Click" />
        共 <asp:Label ID="lbl_count" runat="server" /> 人
    </p>
    <asp:ListView ID="lv_lists" runat="server" OnSorting="ListView_Sorting" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate>
            <table class="list">
                <tr>
                    <th><asp:LinkButton ID="lb_staffcode" runat="server" CommandName="Sort" CommandArgument="staffcode">员工号</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_displayname" runat="server" CommandName="Sort" CommandArgument="displayname">姓名</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_enname" runat="server" CommandName="Sort" CommandArgument="enname">英文名</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_sex" runat="server" CommandName="Sort" CommandArgument="sex">性别</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_fulldeptname" runat="server">部门</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_title" runat="server" CommandName="Sort" CommandArgument="title">职位</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_position" runat="server" CommandName="Sort" CommandArgument="position">职称</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_study" runat="server" CommandName="Sort" CommandArgument="study">学历</asp:LinkButton></th>
                    <th>手机</th><th>生日</th>
                    <th><asp:LinkButton ID="lb_joinin" runat="server" CommandName="Sort" CommandArgument="joinin">入职日期</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_status" runat="server" CommandName="Sort" CommandArgument="status">状态</asp:LinkButton></th>
                </tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# HttpUtility.HtmlEncode(Eval("staffcode")) %></td>
                <td><a href="staff_staff_addeditprofile.aspx?staffid=<%# Eval("staffid") %>"><%# HttpUtility.HtmlEncode(Eval("displayname")) %></a></td>
                <td><%# HttpUtility.HtmlEncode(Eval("enname")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("sex")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("dept")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("title")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("position")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("study")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("mobile")) %></td>
                <td><%# FormatDate(Eval("birthday")) %></td>
                <td><%# FormatDate(Eval("joinin")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("status")) %></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate><p>没有员工</p></EmptyDataTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
</asp:Content>
