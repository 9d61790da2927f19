<%@ Page Language="C#" MasterPageFile="learning.Master" AutoEventWireup="true" Inherits="profile.profile.staff_learning" Title="员工培训记录" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/learning_config_js.aspx?index=3"></script>
    <p>姓名：<asp:TextBox ID="txt_displayname" runat="server" /> 部门：<asp:TextBox ID="txt_dept" runat="server" />
        课程：<asp:TextBox ID="txt_coursename" runat="server" />
        日期：<asp:TextBox ID="txt_from" runat="server" /> 至 <asp:TextBox ID="txt_to" runat="server" />
        <asp:Button ID="btn_search" runat="server" Text="查询" /></p>
    <asp:GridView ID="GridView1" runat="server" DataSourceID="sds_data" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有记录">
        <Columns>
            <asp:BoundField DataField="staffcode" HeaderText="员工号" />
            <asp:HyperLinkField DataTextField="displayname" HeaderText="姓名" DataNavigateUrlFields="staffid" DataNavigateUrlFormatString="staff_edu.aspx?staffid={0}" />
            <asp:BoundField DataField="dept" HeaderText="部门" />
            <asp:BoundField DataField="courseno" HeaderText="课程编号" />
            <asp:BoundField DataField="coursename" HeaderText="课程名称" />
            <asp:BoundField DataField="datetime" HeaderText="培训日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="during" HeaderText="课时" />
            <asp:BoundField DataField="teacher" HeaderText="讲师" />
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="sds_data" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select hr_profiles.staffid, staffcode, displayname, hr_profiles.dept, courseno, coursename, datetime, during, teacher from hr_courses_detail inner join hr_learning_users on hr_courses_detail.id=hr_learning_users.lid inner join hr_profiles on hr_learning_users.uid=hr_profiles.staffid where displayname like '%'+@displayname+'%' and hr_profiles.dept like '%'+@dept+'%' and coursename like '%'+@coursename+'%' and (@from='' or datetime>=@from) and (@to='' or datetime<=@to) order by datetime desc">
        <SelectParameters>
            <asp:ControlParameter Name="displayname" ControlID="txt_displayname" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="dept" ControlID="txt_dept" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="coursename" ControlID="txt_coursename" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="from" ControlID="txt_from" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="to" ControlID="txt_to" PropertyName="Text" ConvertEmptyStringToNull="false" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
