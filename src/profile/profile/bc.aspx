<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.bc" Title="班次" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a href="bc_list.aspx">排班</a> | <a href="bc.aspx">班次</a> | <a href="hr_kqlist.aspx">考勤</a> | <a href="hr_kqtype.aspx">考勤类型</a></p>
    <h3>班次</h3>
    <p>名称：<asp:TextBox ID="txt_name" runat="server" /></p>
    <p>上班时间：<asp:TextBox ID="txt_value1" runat="server" /> 下班时间：<asp:TextBox ID="txt_value2" runat="server" /></p>
    <p>背景颜色：<asp:DropDownList ID="ddl_color" runat="server">
            <asp:ListItem Value="">请选择</asp:ListItem>
            <asp:ListItem Value="#dd4b39">红色</asp:ListItem>
            <asp:ListItem Value="#f39c12">橙色</asp:ListItem>
            <asp:ListItem Value="#00a65a">绿色</asp:ListItem>
            <asp:ListItem Value="#3c8dbc">蓝色</asp:ListItem>
            <asp:ListItem Value="#605ca8">紫色</asp:ListItem>
            <asp:ListItem Value="#777777">灰色</asp:ListItem>
        </asp:DropDownList></p>
    <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataSourceID="SqlDataSource1">
        <Columns>
            <asp:TemplateField HeaderText="名称"><ItemTemplate><span style="color:#ffffff;background-color:<%#HttpUtility.HtmlEncode(Eval("color"))%>"><%#HttpUtility.HtmlEncode(Eval("name"))%></span></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="value1" HeaderText="上班时间" />
            <asp:BoundField DataField="value2" HeaderText="下班时间" />
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" SelectCommand="select id, name, value1, value2, color from hr_bc order by id" />
</asp:Content>
