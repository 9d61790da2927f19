<%@ Page Language="C#" MasterPageFile="learning.Master" AutoEventWireup="true" Inherits="profile.profile.learning_attend_list" Title="参训记录" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/learning_config_js.aspx?index=2"></script>
    <p>日期：<asp:TextBox ID="txt_from" runat="server" /> 至 <asp:TextBox ID="txt_to" runat="server" />
        姓名：<asp:TextBox ID="txt_displayname" runat="server" /> 部门：<asp:TextBox ID="txt_dept" runat="server" />
        课程：<asp:TextBox ID="txt_coursename" runat="server" />
        <asp:Button ID="btn_search" runat="server" Text="查询" /></p>
    <asp:ListView ID="lv_lists" runat="server" DataSourceID="sds" OnSorting="ListView_Sorting">
        <LayoutTemplate>
            <table border="1">
                <tr><th><asp:LinkButton ID="lb_coursedate" runat="server" CommandName="Sort" CommandArgument="coursedate">日期</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_displayname" runat="server" CommandName="Sort" CommandArgument="displayname">姓名</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_dept" runat="server" CommandName="Sort" CommandArgument="dept">部门</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_title" runat="server" CommandName="Sort" CommandArgument="title">职位</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_coursename" runat="server" CommandName="Sort" CommandArgument="coursename">课程名称</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_courseno" runat="server" CommandName="Sort" CommandArgument="courseno">课程编号</asp:LinkButton></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr><td><%# DtHelper.FormatDt(Eval("coursedate")) %></td><td><%# Eval("displayname") %></td><td><%# Eval("dept") %></td><td><%# Eval("title") %></td><td><%# Eval("coursename") %></td><td><%# Eval("courseno") %></td></tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有记录</EmptyDataTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select hr_course_users.id, hr_courses.coursedate, hr_course_users.displayname, hr_course_users.dept, hr_course_users.title, hr_courses.coursename, hr_courses.courseno from hr_course_users inner join hr_courses on hr_courses.id=hr_course_users.lid where (@from='' or hr_courses.coursedate>=@from) and (@to='' or hr_courses.coursedate<=@to) and hr_course_users.displayname like '%'+@displayname+'%' and hr_course_users.dept like '%'+@dept+'%' and hr_courses.coursename like '%'+@coursename+'%' order by hr_courses.coursedate desc">
        <SelectParameters>
            <asp:ControlParameter Name="from" ControlID="txt_from" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="to" ControlID="txt_to" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="displayname" ControlID="txt_displayname" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="dept" ControlID="txt_dept" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="coursename" ControlID="txt_coursename" PropertyName="Text" ConvertEmptyStringToNull="false" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
