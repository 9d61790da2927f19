<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.hr_kqtype" Title="考勤类型" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a href="bc_list.aspx">排班</a> | <a href="bc.aspx">班次</a> | <a href="hr_kqlist.aspx">考勤</a> | <a href="hr_kqtype.aspx">考勤类型</a></p>
    <h3>考勤类型</h3>
    <p>全称：<asp:TextBox ID="txt_fullname" runat="server" /></p>
    <p>简称：<asp:TextBox ID="txt_name" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_name" ErrorMessage="请输入简称" /></p>
    <p>背景颜色：<asp:DropDownList ID="ddl_color" runat="server">
            <asp:ListItem Value="">请选择</asp:ListItem>
            <asp:ListItem Value="#dd4b39">红色</asp:ListItem>
            <asp:ListItem Value="#f39c12">橙色</asp:ListItem>
            <asp:ListItem Value="#00a65a">绿色</asp:ListItem>
            <asp:ListItem Value="#3c8dbc">蓝色</asp:ListItem>
            <asp:ListItem Value="#605ca8">紫色</asp:ListItem>
            <asp:ListItem Value="#777777">灰色</asp:ListItem>
        </asp:DropDownList></p>
    <p>备注：<asp:TextBox ID="txt_note" runat="server" /></p>
    <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataSourceID="SqlDataSource1">
        <Columns>
            <asp:BoundField DataField="fullname" HeaderText="全称" />
            <asp:TemplateField HeaderText="简称"><ItemTemplate><span style="color:#ffffff;background-color:<%#HttpUtility.HtmlEncode(Eval("color"))%>"><%#HttpUtility.HtmlEncode(Eval("name"))%></span></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="note" HeaderText="备注" />
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" SelectCommand="select id, fullname, name, note, color from hr_kqtype order by id" />
</asp:Content>
