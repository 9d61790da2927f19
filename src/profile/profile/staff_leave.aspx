<%@ Page Language="C#" MasterPageFile="joinleave.Master" AutoEventWireup="true" Inherits="profile.profile.staff_leave" Title="离职办理" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>离职办理</h3>
    <p>
        <asp:DropDownList ID="ddl_types" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_types_SelectedIndexChanged">
            <asp:ListItem Value="">全部</asp:ListItem>
            <asp:ListItem Value="0">未确认</asp:ListItem>
            <asp:ListItem Value="1">已确认</asp:ListItem>
        </asp:DropDownList>
        关键字：<asp:TextBox ID="txt_key" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Search_Click" />
        共 <asp:Label ID="lbl_total" runat="server" /> 条
    </p>
    <p>已办手续：<asp:CheckBoxList ID="cbl_types" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbl_types_SelectedIndexChanged" /></p>
    <p>
        <input type="button" value="离职登记" onclick="jlPop('staff_leave_new.aspx', '离职登记')" />
        <input type="button" value="确认离职" onclick="jlDo('staff_leave_ajax.aspx', 'isleave', jlIds())" />
        <input type="button" value="离职原因" onclick="if (jlIds() != '') jlPop('Pop_LeaveReason.aspx?uids=' + jlIds(), '离职原因')" />
        <input type="button" value="删除" onclick="if (confirm('确定删除吗？')) jlDo('staff_leave_ajax.aspx', 'delete_leave', jlIds())" />
    </p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate>
            <table border="1" cellspacing="0">
                <tr><th></th><th>姓名</th><th>员工号</th><th>部门</th><th>职务</th><th>入职日期</th><th>工作年限</th><th>离职日期</th><th>状态</th><th>离职原因</th><th>辞职报告</th><th>工作交接</th><th>物品归还</th><th>退工单</th><th>办理人</th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><input type="checkbox" class="sel" value="<%#Eval("id")%>" /></td>
                <td><a href="javascript:jlPop('staff_leave_new.aspx?id=<%#Eval("id")%>', '离职登记')"><%#Eval("displayname")%></a></td>
                <td><%#Eval("staffcode")%></td>
                <td><%#Eval("dept")%></td>
                <td><%#Eval("title")%></td>
                <td><%#GetDate(Eval("joindate"))%></td>
                <td><%#Eval("workyear")%></td>
                <td onclick="var v = prompt('离职日期', '<%#GetDate(Eval("leavedate"))%>'); if (v) jlDo('staff_leave_ajax.aspx', 'chane_date', '<%#Eval("id")%>', '&value=' + encodeURIComponent(v))"><%#GetDate(Eval("leavedate"))%></td>
                <td><%#GetDay(Eval("leavedate"), Eval("isok"))%></td>
                <td><%#Eval("leavereason")%></td>
                <td onclick="jlDo('staff_leave_ajax.aspx', 'status', '<%#Eval("id")%>', '&field=has_applyform&value=<%#Eval("has_applyform").ToString() == "1" ? "false" : "true"%>')"><%#GetStatus(Eval("has_applyform"))%></td>
                <td onclick="jlDo('staff_leave_ajax.aspx', 'status', '<%#Eval("id")%>', '&field=has_handover&value=<%#Eval("has_handover").ToString() == "1" ? "false" : "true"%>')"><%#GetStatus(Eval("has_handover"))%></td>
                <td onclick="jlDo('staff_leave_ajax.aspx', 'status', '<%#Eval("id")%>', '&field=has_goodsreturn&value=<%#Eval("has_goodsreturn").ToString() == "1" ? "false" : "true"%>')"><%#GetStatus(Eval("has_goodsreturn"))%></td>
                <td onclick="jlDo('staff_leave_ajax.aspx', 'status', '<%#Eval("id")%>', '&field=has_leaveform&value=<%#Eval("has_leaveform").ToString() == "1" ? "false" : "true"%>')"><%#GetStatus(Eval("has_leaveform"))%></td>
                <td><%#Eval("okname")%></td>
            </tr>
        </ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
</asp:Content>
