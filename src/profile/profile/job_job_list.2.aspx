<%@ Page Language="C#" MasterPageFile="job.Master" AutoEventWireup="true" Inherits="profile.profile.job_job_list2" Title="简历库" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p><a href="job_job_list.2.aspx">全部</a>
        <asp:Repeater ID="rpt_catname" runat="server">
            <ItemTemplate><a href="job_job_list.2.aspx?catid=<%# Eval("id") %>"><%# Eval("name") %>(<span id="cnt_<%# Eval("id") %>">0</span>)</a></ItemTemplate>
        </asp:Repeater>
        <asp:Label ID="lbl_count" runat="server" style="display:none" /></p>
    <p>文件名：<asp:TextBox ID="txt_filename" runat="server" />
        期望薪资：<asp:DropDownList ID="ddl_wantsalary" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
        上传日期：<asp:TextBox ID="txt_from" runat="server" /> 至 <asp:TextBox ID="txt_to" runat="server" />
        <asp:Button ID="Button2" runat="server" Text="查询" OnClick="btn_search_Click" /></p>
    <asp:ListView ID="lv_lists" runat="server" DataSourceID="sds" DataKeyNames="id" OnSorting="ListView_Sorting">
        <LayoutTemplate>
            <table>
                <tr><th></th>
                    <th><asp:LinkButton ID="lb_filename" runat="server" CommandName="Sort" CommandArgument="filename">文件名</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_wantsalary" runat="server" CommandName="Sort" CommandArgument="wantsalary">期望薪资</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_wantdept" runat="server" CommandName="Sort" CommandArgument="wantdept">应聘部门</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_wanttitle" runat="server" CommandName="Sort" CommandArgument="wanttitle">应聘职位</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_name" runat="server" CommandName="Sort" CommandArgument="name">类别</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_adddate" runat="server" CommandName="Sort" CommandArgument="adddate">上传日期</asp:LinkButton></th>
                    <th>状态</th><th>操作</th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><input type="checkbox" name="ids" value="<%# Eval("id") %>" /></td>
                <td><a href="Binn.ashx?id=<%# Eval("docid") %>&amp;guid=" target="_blank"><%# Eval("filename") %></a></td>
                <td><%# Eval("wantsalary") %></td><td><%# Eval("wantdept") %></td><td><%# Eval("wanttitle") %></td>
                <td><%# Eval("name") %></td><td><%# Eval("adddate", "{0:yyyy-MM-dd}") %></td>
                <td><%# Eval("jianlistatus") %> 重要:<%# Eval("isimportant") %> 已通知:<%# Eval("isnotice") %> 归档:<%# Eval("isarchive") %></td>
                <td><a href="jl_insert.aspx?id=<%# Eval("id") %>">编辑</a>
                    <a href="javascript:jsop(<%# Eval("id") %>,'gz','&isimportant=1')">重要</a>
                    <a href="javascript:jsop(<%# Eval("id") %>,'gz','&isimportant=0')">取消重要</a>
                    <a href="javascript:jsop(<%# Eval("id") %>,'arc')">归档</a>
                    <a href="javascript:jsop(<%# Eval("id") %>,'moveto','&groupid=1')">初筛有意向</a>
                    <a href="javascript:jsop(<%# Eval("id") %>,'moveto','&groupid=2')">第一轮面试</a>
                    <a href="javascript:jsop(<%# Eval("id") %>,'moveto','&groupid=3')">淘汰</a>
                    <a href="javascript:sendmail(<%# Eval("id") %>,'job_ms')">面试通知</a>
                    <a href="javascript:sendmail(<%# Eval("id") %>,'job_ly')">录用通知</a>
                    <a href="javascript:sendmail(<%# Eval("id") %>,'job_cx')">辞谢通知</a>
                    <a href="javascript:jsop(<%# Eval("id") %>,'del')">删除</a></td>
            </tr>
        </ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
    <p><input type="button" value="删除选中" onclick="jlop('del', '')" />
        移动到：<asp:Repeater ID="rpt_menu" runat="server">
            <ItemTemplate><input type="button" value="<%# Eval("name") %>" onclick="jlop('move', '<%# Eval("id") %>')" /></ItemTemplate>
        </asp:Repeater></p>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" CancelSelectOnNullParameter="false"
        SelectCommand="select a.id, a.docid, a.filename, a.wantsalary, a.wantdept, a.wanttitle, c.name, a.adddate, a.jianlistatus, a.isimportant, a.isnotice, a.isarchive
            from hr_jl_database a left join hr_jl_cat c on a.catid=c.id
            where a.isdeleted=0 and (@catid=0 or a.catid=@catid) and (@filename is null or a.filename like '%'+@filename+'%')
            and (@wantsalary is null or a.wantsalary=@wantsalary) and (@from is null or a.adddate>=@from) and (@to is null or a.adddate<dateadd(day,1,@to))
            order by a.id desc">
        <SelectParameters>
            <asp:QueryStringParameter Name="catid" QueryStringField="catid" Type="Int32" DefaultValue="0" />
            <asp:ControlParameter Name="filename" ControlID="txt_filename" PropertyName="Text" Type="String" />
            <asp:ControlParameter Name="wantsalary" ControlID="ddl_wantsalary" PropertyName="SelectedValue" Type="String" />
            <asp:ControlParameter Name="from" ControlID="txt_from" PropertyName="Text" Type="DateTime" />
            <asp:ControlParameter Name="to" ControlID="txt_to" PropertyName="Text" Type="DateTime" />
        </SelectParameters>
    </asp:SqlDataSource>
    <script src="../js/jquery.min.js"></script>
    <script src="../js/layer/layer.js"></script>
    <script type="text/javascript">
        var curid = 0;
        var counts = document.getElementById('<%= lbl_count.ClientID %>').innerHTML.split('$');
        for (var i = 0; i < counts.length; i++) {
            var kv = counts[i].split('-'), e = document.getElementById('cnt_' + kv[0]);
            if (e) e.innerHTML = kv[1];
        }
        function get(url) { var x = new XMLHttpRequest(); x.open('GET', url, false); x.send(); }
        function jsop(id, t, q) { get('ajax/js_op.ashx?id=' + id + '&t=' + t + (q || '')); location.href = location.href; }
        function jlop(t, catid) {
            var ids = [], c = document.getElementsByName('ids');
            for (var i = 0; i < c.length; i++) if (c[i].checked) ids.push(c[i].value);
            get('ajax_job/del_op.aspx?t=' + t + '&id=' + ids.join(',') + '&tocatid=' + catid);
            location.href = location.href;
        }
        function sendmail(id, f) {
            curid = id;
            layer.open({ type: 2, title: '发送邮件', area: ['700px', '520px'], content: 'job_sendmailly.aspx?filename=' + f, end: function () { location.href = location.href; } });
        }
        function setnotice() { get('ajax/js_op.ashx?id=' + curid + '&t=notice'); }
    </script>
</asp:Content>
