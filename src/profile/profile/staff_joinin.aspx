<%@ Page Language="C#" MasterPageFile="joinleave.Master" AutoEventWireup="true" Inherits="profile.profile.staff_joinin" Title="入职办理" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>入职办理</h3>
    <p>
        <asp:DropDownList ID="ddl_types" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_types_SelectedIndexChanged">
            <asp:ListItem Value="">全部</asp:ListItem>
            <asp:ListItem Value="0">未确认</asp:ListItem>
            <asp:ListItem Value="1">已确认</asp:ListItem>
        </asp:DropDownList>
        关键字：<asp:TextBox ID="txt_key" runat="server" />
        <asp:Button ID="Search" runat="server" Text="查询" OnClick="Search_Click" />
        共 <asp:Label ID="lbl_total" runat="server" /> 条
    </p>
    <p>已交材料：<asp:CheckBoxList ID="cbl_types" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbl_types_SelectedIndexChanged" /></p>
    <p>
        <input type="button" value="新增入职" onclick="jlPop('staff_joinin_new.aspx', '新增入职')" />
        <input type="button" value="确认入职" onclick="jlDo('profile_join_ajax.aspx', 'isjoin', jlIds())" />
        <input type="button" value="删除" onclick="if (confirm('确定删除吗？')) jlDo('profile_join_ajax.aspx', 'delete_join', jlIds())" />
    </p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate>
            <table border="1" cellspacing="0">
                <tr><th></th><th>姓名</th><th>员工号</th><th>部门</th><th>职务</th><th>入职日期</th><th>状态</th><th>身份证</th><th>体检报告</th><th>离职证明</th><th>银行卡</th><th>毕业证书</th><th>职称证书</th><th>劳动合同</th><th>办理人</th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><input type="checkbox" class="sel" value="<%#Eval("id")%>" /></td>
                <td><%#Eval("displayname")%></td>
                <td onclick="var v = prompt('员工号', '<%#Eval("staffcode")%>'); if (v) jlDo('profile_join_ajax.aspx', 'chane_staffcode', '<%#Eval("id")%>', '&value=' + encodeURIComponent(v))"><%#Eval("staffcode")%></td>
                <td><%#Eval("dept")%></td>
                <td><%#Eval("title")%></td>
                <td onclick="var v = prompt('入职日期', '<%#GetDate(Eval("joindate"))%>'); if (v) jlDo('profile_join_ajax.aspx', 'chane_date', '<%#Eval("id")%>', '&value=' + encodeURIComponent(v))"><%#GetDate(Eval("joindate"))%></td>
                <td><%#GetDay(Eval("joindate"), Eval("isok"))%></td>
                <td onclick="jlDo('profile_join_ajax.aspx', 'status', '<%#Eval("id")%>', '&field=has_idcard&value=<%#Eval("has_idcard").ToString() == "1" ? "false" : "true"%>')"><%#GetStatus(Eval("has_idcard"))%></td>
                <td onclick="jlDo('profile_join_ajax.aspx', 'status', '<%#Eval("id")%>', '&field=has_healthform&value=<%#Eval("has_healthform").ToString() == "1" ? "false" : "true"%>')"><%#GetStatus(Eval("has_healthform"))%></td>
                <td onclick="jlDo('profile_join_ajax.aspx', 'status', '<%#Eval("id")%>', '&field=has_leaveform&value=<%#Eval("has_leaveform").ToString() == "1" ? "false" : "true"%>')"><%#GetStatus(Eval("has_leaveform"))%></td>
                <td onclick="jlDo('profile_join_ajax.aspx', 'status', '<%#Eval("id")%>', '&field=has_bankcard&value=<%#Eval("has_bankcard").ToString() == "1" ? "false" : "true"%>')"><%#GetStatus(Eval("has_bankcard"))%></td>
                <td onclick="jlDo('profile_join_ajax.aspx', 'status', '<%#Eval("id")%>', '&field=has_gradcert&value=<%#Eval("has_gradcert").ToString() == "1" ? "false" : "true"%>')"><%#GetStatus(Eval("has_gradcert"))%></td>
                <td onclick="jlDo('profile_join_ajax.aspx', 'status', '<%#Eval("id")%>', '&field=has_procert&value=<%#Eval("has_procert").ToString() == "1" ? "false" : "true"%>')"><%#GetStatus(Eval("has_procert"))%></td>
                <td onclick="jlDo('profile_join_ajax.aspx', 'status', '<%#Eval("id")%>', '&field=has_contract&value=<%#Eval("has_contract").ToString() == "1" ? "false" : "true"%>')"><%#GetStatus(Eval("has_contract"))%></td>
                <td><%#Eval("okname")%></td>
            </tr>
        </ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
</asp:Content>
