<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.Staff_staff_history" Title="员工履历" %>
<%@ Register Src="~/UserControls/staff_bottom.ascx" TagPrefix="uc" TagName="staff_bottom" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        function Pop(url, w, h, title) {
            var d = document.createElement('div');
            d.innerHTML = '<b>' + title + '</b> <a href="###" onclick="location.reload();return false;">关闭</a><br /><iframe src="' + url + '" width="' + w + '" height="' + h + '"></iframe>';
            document.body.appendChild(d);
        }
    </script>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>履历</h3>
    <h4>教育经历 <a href="###" onclick="Pop('hr_1_edu.aspx?types=edu&staffid=<%=staffid%>',700,480,'添加教育经历'); return false;">添加</a></h4>
    <asp:UpdatePanel ID="up_edu" runat="server"><ContentTemplate>
    <asp:GridView ID="gv_edu" runat="server" DataSourceID="sds_edu" DataKeyNames="id" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="from1" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="to1" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="school" HeaderText="所在学校" />
            <asp:BoundField DataField="company" HeaderText="院系" />
            <asp:BoundField DataField="degree" HeaderText="学历" />
            <asp:BoundField DataField="majorin" HeaderText="专业" />
            <asp:BoundField DataField="note" HeaderText="备注" />
            <asp:TemplateField HeaderText="附件"><ItemTemplate><a href="<%# Eval("attach1") %>"><%# GetName(Eval("attach1")) %></a> <a href="<%# Eval("attach2") %>"><%# GetName(Eval("attach2")) %></a></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><a href="###" onclick="Pop('hr_1_edu.aspx?types=edu&staffid=<%# Eval("staffid") %>&id=<%# Eval("id") %>',700,480,'编辑'); return false;">编辑</a>
                <asp:LinkButton ID="lb_del" runat="server" CommandName="Delete" Text="删除" OnClientClick="return confirm('确定删除吗？');" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
    <asp:SqlDataSource ID="sds_edu" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnDeleted="sds_edu_Deleted"
        SelectCommand="select * from hr_6 where staffid=@staffid and types='edu' order by id desc" DeleteCommand="delete from hr_6 where id=@id">
        <SelectParameters><asp:QueryStringParameter Name="staffid" QueryStringField="staffid" Type="Int32" /></SelectParameters>
    </asp:SqlDataSource>
    <h4>工作经历 <a href="###" onclick="Pop('hr_1_edu.aspx?types=works&staffid=<%=staffid%>',700,480,'添加工作经历'); return false;">添加</a></h4>
    <asp:UpdatePanel ID="up_works" runat="server"><ContentTemplate>
    <asp:GridView ID="gv_works" runat="server" DataSourceID="sds_works" DataKeyNames="id" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="from1" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="to1" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="school" HeaderText="所在公司" />
            <asp:BoundField DataField="company" HeaderText="部门" />
            <asp:BoundField DataField="degree" HeaderText="上级领导" />
            <asp:BoundField DataField="majorin" HeaderText="职务" />
            <asp:BoundField DataField="note" HeaderText="备注" />
            <asp:TemplateField HeaderText="附件"><ItemTemplate><a href="<%# Eval("attach1") %>"><%# GetName(Eval("attach1")) %></a> <a href="<%# Eval("attach2") %>"><%# GetName(Eval("attach2")) %></a></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><a href="###" onclick="Pop('hr_1_edu.aspx?types=works&staffid=<%# Eval("staffid") %>&id=<%# Eval("id") %>',700,480,'编辑'); return false;">编辑</a>
                <asp:LinkButton ID="lb_del" runat="server" CommandName="Delete" Text="删除" OnClientClick="return confirm('确定删除吗？');" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
    <asp:SqlDataSource ID="sds_works" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnDeleted="sds_works_Deleted"
        SelectCommand="select * from hr_6 where staffid=@staffid and types='works' order by id desc" DeleteCommand="delete from hr_6 where id=@id">
        <SelectParameters><asp:QueryStringParameter Name="staffid" QueryStringField="staffid" Type="Int32" /></SelectParameters>
    </asp:SqlDataSource>
    <h4>技术职称 <a href="###" onclick="Pop('hr_1_edu.aspx?types=tech&staffid=<%=staffid%>',700,480,'添加技术职称'); return false;">添加</a></h4>
    <asp:UpdatePanel ID="up_tech" runat="server"><ContentTemplate>
    <asp:GridView ID="GridView1" runat="server" DataSourceID="sds_tech" DataKeyNames="id" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="from1" HeaderText="获得日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="to1" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="school" HeaderText="技术职称" />
            <asp:BoundField DataField="company" HeaderText="职称类型" />
            <asp:BoundField DataField="degree" HeaderText="专业方向" />
            <asp:BoundField DataField="majorin" HeaderText="证书等级" />
            <asp:BoundField DataField="note" HeaderText="备注" />
            <asp:TemplateField HeaderText="附件"><ItemTemplate><a href="<%# Eval("attach1") %>"><%# GetName(Eval("attach1")) %></a> <a href="<%# Eval("attach2") %>"><%# GetName(Eval("attach2")) %></a></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><a href="###" onclick="Pop('hr_1_edu.aspx?types=tech&staffid=<%# Eval("staffid") %>&id=<%# Eval("id") %>',700,480,'编辑'); return false;">编辑</a>
                <asp:LinkButton ID="lb_del" runat="server" CommandName="Delete" Text="删除" OnClientClick="return confirm('确定删除吗？');" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
    <asp:SqlDataSource ID="sds_tech" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnDeleted="sds_tech_Deleted"
        SelectCommand="select * from hr_6 where staffid=@staffid and types='tech' order by id desc" DeleteCommand="delete from hr_6 where id=@id">
        <SelectParameters><asp:QueryStringParameter Name="staffid" QueryStringField="staffid" Type="Int32" /></SelectParameters>
    </asp:SqlDataSource>
    <h4>异动晋升 <a href="###" onclick="Pop('hr_1_edu.aspx?types=promote&staffid=<%=staffid%>',700,480,'添加异动晋升'); return false;">添加</a></h4>
    <asp:UpdatePanel ID="up_promote" runat="server"><ContentTemplate>
    <asp:GridView ID="GridView2" runat="server" DataSourceID="sds_promote" DataKeyNames="id" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="from1" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="to1" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="school" HeaderText="原部门" />
            <asp:BoundField DataField="company" HeaderText="新部门" />
            <asp:BoundField DataField="degree" HeaderText="原职务" />
            <asp:BoundField DataField="majorin" HeaderText="新职务" />
            <asp:BoundField DataField="note" HeaderText="备注" />
            <asp:TemplateField HeaderText="附件"><ItemTemplate><a href="<%# Eval("attach1") %>"><%# GetName(Eval("attach1")) %></a> <a href="<%# Eval("attach2") %>"><%# GetName(Eval("attach2")) %></a></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><a href="###" onclick="Pop('hr_1_edu.aspx?types=promote&staffid=<%# Eval("staffid") %>&id=<%# Eval("id") %>',700,480,'编辑'); return false;">编辑</a>
                <asp:LinkButton ID="lb_del" runat="server" CommandName="Delete" Text="删除" OnClientClick="return confirm('确定删除吗？');" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
    <asp:SqlDataSource ID="sds_promote" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnDeleted="sds_promote_Deleted"
        SelectCommand="select * from hr_6 where staffid=@staffid and types='promote' order by id desc" DeleteCommand="delete from hr_6 where id=@id">
        <SelectParameters><asp:QueryStringParameter Name="staffid" QueryStringField="staffid" Type="Int32" /></SelectParameters>
    </asp:SqlDataSource>
    <h4>奖惩记录 <a href="###" onclick="Pop('hr_1_edu.aspx?types=jc&staffid=<%=staffid%>',700,480,'添加奖惩记录'); return false;">添加</a></h4>
    <asp:UpdatePanel ID="up_jc" runat="server"><ContentTemplate>
    <asp:GridView ID="GridView3" runat="server" DataSourceID="sds_jc" DataKeyNames="id" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="from1" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="to1" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="school" HeaderText="奖惩原因" />
            <asp:BoundField DataField="company" HeaderText="奖惩类别" />
            <asp:BoundField DataField="degree" HeaderText="其他" />
            <asp:BoundField DataField="majorin" HeaderText="奖惩金额" />
            <asp:BoundField DataField="note" HeaderText="备注" />
            <asp:TemplateField HeaderText="附件"><ItemTemplate><a href="<%# Eval("attach1") %>"><%# GetName(Eval("attach1")) %></a> <a href="<%# Eval("attach2") %>"><%# GetName(Eval("attach2")) %></a></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><a href="###" onclick="Pop('hr_1_edu.aspx?types=jc&staffid=<%# Eval("staffid") %>&id=<%# Eval("id") %>',700,480,'编辑'); return false;">编辑</a>
                <asp:LinkButton ID="lb_del" runat="server" CommandName="Delete" Text="删除" OnClientClick="return confirm('确定删除吗？');" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
    <asp:SqlDataSource ID="sds_jc" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnDeleted="sds_jc_Deleted"
        SelectCommand="select * from hr_6 where staffid=@staffid and types='jc' order by id desc" DeleteCommand="delete from hr_6 where id=@id">
        <SelectParameters><asp:QueryStringParameter Name="staffid" QueryStringField="staffid" Type="Int32" /></SelectParameters>
    </asp:SqlDataSource>
    <h4>体检记录 <a href="###" onclick="Pop('hr_1_edu.aspx?types=other&staffid=<%=staffid%>',700,480,'添加体检记录'); return false;">添加</a></h4>
    <asp:UpdatePanel ID="up_other" runat="server"><ContentTemplate>
    <asp:GridView ID="GridView4" runat="server" DataSourceID="sds_other" DataKeyNames="id" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="from1" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="to1" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="school" HeaderText="体检结果" />
            <asp:BoundField DataField="company" HeaderText="体检医院" />
            <asp:BoundField DataField="degree" HeaderText="其他" />
            <asp:BoundField DataField="majorin" HeaderText="体检说明" />
            <asp:BoundField DataField="note" HeaderText="备注" />
            <asp:TemplateField HeaderText="附件"><ItemTemplate><a href="<%# Eval("attach1") %>"><%# GetName(Eval("attach1")) %></a> <a href="<%# Eval("attach2") %>"><%# GetName(Eval("attach2")) %></a></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><a href="###" onclick="Pop('hr_1_edu.aspx?types=other&staffid=<%# Eval("staffid") %>&id=<%# Eval("id") %>',700,480,'编辑'); return false;">编辑</a>
                <asp:LinkButton ID="lb_del" runat="server" CommandName="Delete" Text="删除" OnClientClick="return confirm('确定删除吗？');" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
    <asp:SqlDataSource ID="sds_other" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnDeleted="sds_other_Deleted"
        SelectCommand="select * from hr_6 where staffid=@staffid and types='other' order by id desc" DeleteCommand="delete from hr_6 where id=@id">
        <SelectParameters><asp:QueryStringParameter Name="staffid" QueryStringField="staffid" Type="Int32" /></SelectParameters>
    </asp:SqlDataSource>
    <uc:staff_bottom ID="staff_bottom" runat="server" />
</asp:Content>
