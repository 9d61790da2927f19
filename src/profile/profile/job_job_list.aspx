<%@ Page Language="C#" MasterPageFile="job.Master" AutoEventWireup="true" Inherits="profile.profile.job_job_list" Title="应聘人员" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:TreeView ID="tv_dept" runat="server" OnSelectedNodeChanged="tv_dept_SelectedNodeChanged">
        <Nodes><asp:TreeNode Text="全部部门" Value="" /></Nodes>
    </asp:TreeView>
    <p>姓名：<asp:TextBox ID="txt_username" runat="server" />
        状态：<asp:DropDownList ID="ddl_jianlistatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_jianlistatus_SelectedIndexChanged">
            <asp:ListItem Value="">全部</asp:ListItem><asp:ListItem>待安排</asp:ListItem><asp:ListItem>初筛有意向</asp:ListItem><asp:ListItem>第一轮面试</asp:ListItem>
            <asp:ListItem>第二轮面试</asp:ListItem><asp:ListItem>第三轮面试</asp:ListItem><asp:ListItem>淘汰</asp:ListItem><asp:ListItem>录用</asp:ListItem></asp:DropDownList>
        工作年限：<asp:DropDownList ID="ddl_workyear" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddl_workyear_SelectedIndexChanged"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
        期望职位：<asp:DropDownList ID="ddl_hopetitle" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddl_hopetitle_SelectedIndexChanged"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
        <asp:CheckBox ID="cb_iszz" runat="server" Text="已转正式工" AutoPostBack="true" OnCheckedChanged="cb_iszz_CheckedChanged" />
        <asp:Button ID="Button1" runat="server" Text="查询" OnClick="btn_search_Click" /></p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging" OnItemDataBound="lv_lists_ItemDataBound" OnItemCommand="lv_lists_ItemCommand">
        <LayoutTemplate>
            <table>
                <tr><th></th><th>姓名</th><th>性别</th><th>年龄</th><th>学历</th><th>专业</th><th>手机</th><th>婚姻</th><th>部门</th><th>期望职位</th><th>工作年限</th><th>期望薪资</th><th>状态</th><th>面试官</th><th>面试时间</th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><input type="checkbox" name="hf_ids" value="<%# Eval("id") %>" /></td>
                <td><a href="job_job_addedit.aspx?id=<%# Eval("id") %>" target="_blank"><%# Eval("username") %></a></td>
                <td><%# Eval("sex") %></td><td><%# Eval("age") %></td><td><%# Eval("study") %></td><td><%# Eval("majorin") %></td>
                <td><%# Eval("mobile") %></td><td><%# Eval("marry") %></td><td><%# Eval("dept") %></td><td><%# Eval("hopetitle") %></td>
                <td><%# Eval("workyear") %></td><td><%# Eval("wantsalary") %></td><td><%# Eval("jianlistatus") %></td>
                <td><%# Eval("msr") %></td><td><%# FormatDate(Eval("mssj")) %></td>
            </tr>
        </ItemTemplate>
    </asp:ListView>
    <asp:Button ID="btnDel" runat="server" Text="彻底删除" OnClick="btnDel_Click" />
</asp:Content>
