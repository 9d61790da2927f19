<%@ Page Language="C#" MasterPageFile="learning.Master" AutoEventWireup="true" Inherits="profile.profile.learning_learning_list" Title="课程列表" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/learning_js.aspx?index=0"></script>
    <p>课程：<asp:TextBox ID="txt_coursename" runat="server" />
        培训对象：<asp:DropDownList ID="ddl_faceto" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_faceto_SelectedIndexChanged">
            <asp:ListItem Value="">全部</asp:ListItem><asp:ListItem>全体人员</asp:ListItem><asp:ListItem>新入职或者初级人员</asp:ListItem><asp:ListItem>中层与中级管理人员</asp:ListItem><asp:ListItem>高层与高级管理人员</asp:ListItem>
        </asp:DropDownList>
        类别：<asp:DropDownList ID="ddl_coursetype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_coursetype_SelectedIndexChanged">
            <asp:ListItem Value="">全部</asp:ListItem><asp:ListItem>内部培训</asp:ListItem><asp:ListItem>外部培训</asp:ListItem>
        </asp:DropDownList>
        频次：<asp:DropDownList ID="ddl_freq" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ReBind">
            <asp:ListItem Value="">全部</asp:ListItem><asp:ListItem>一次</asp:ListItem><asp:ListItem>每月</asp:ListItem><asp:ListItem>每季度</asp:ListItem><asp:ListItem>每年</asp:ListItem>
        </asp:DropDownList>
        日期：<asp:TextBox ID="txt_from" runat="server" /> 至 <asp:TextBox ID="txt_to" runat="server" />
        <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
        <input type="button" value="删除选中" onclick="var ids = checkedIds('cb_id'); if (ids != '' && confirm('确定删除吗？')) callAndReload('ajax_course/del_coursebyuid.aspx?id=' + ids);" /></p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging" OnSorting="ListView_Sorting" OnItemCommand="lv_lists_ItemCommand" OnItemDataBound="lv_lists_ItemDataBound">
        <LayoutTemplate>
            <table border="1">
                <tr><th></th>
                    <th><asp:LinkButton ID="lb_id" runat="server" CommandName="Sort" CommandArgument="id">编号</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_coursename" runat="server" CommandName="Sort" CommandArgument="coursename">课程名称</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_courseno" runat="server" CommandName="Sort" CommandArgument="courseno">课程编号</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_coursedate" runat="server" CommandName="Sort" CommandArgument="coursedate">日期</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_faceto" runat="server" CommandName="Sort" CommandArgument="faceto">培训对象</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_coursetype" runat="server" CommandName="Sort" CommandArgument="coursetype">类别</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_organize" runat="server" CommandName="Sort" CommandArgument="organize">组织</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_freq" runat="server" CommandName="Sort" CommandArgument="freq">频次</asp:LinkButton></th>
                    <th>地点</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr><td><input type="checkbox" name="cb_id" value="<%# Eval("id") %>" /></td><td><%# Eval("id") %></td><td><%# Eval("coursename") %></td><td><%# Eval("courseno") %></td><td><%# DtHelper.FormatDt(Eval("coursedate")) %></td><td><%# Eval("faceto") %></td><td><%# Eval("coursetype") %></td><td><%# Eval("organize") %></td><td><%# Eval("freq") %></td><td><%# Eval("place") %></td>
                <td><a href="learning_course_addedit.aspx?id=<%# Eval("id") %>">修改</a> <a href="learning_course_addedit.aspx?id=<%# Eval("id") %>&amp;t=copy">复制</a> <a href="learning_learning_users.aspx?lid=<%# Eval("id") %>">参训人员</a> <a href="notlearning_userbylid.2.aspx?lid=<%# Eval("id") %>">未参训</a></td></tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有课程</EmptyDataTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
</asp:Content>
