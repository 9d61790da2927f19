<%@ Page Language="C#" MasterPageFile="staff.Master" AutoEventWireup="true" Inherits="profile.staff.Update" Title="修改联系方式" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>修改联系方式</h2>
    <p>手机：<asp:TextBox ID="mobile" runat="server" /></p>
    <p>目前居住地址：<asp:TextBox ID="address" runat="server" /></p>
    <h3>紧急联系人1</h3>
    <p>姓名：<asp:TextBox ID="ugtname1" runat="server" /></p>
    <p>关系：<asp:DropDownList ID="ddl_ugtrelation1" runat="server">
        <asp:ListItem Value="">请选择</asp:ListItem>
        <asp:ListItem>父母</asp:ListItem>
        <asp:ListItem>配偶</asp:ListItem>
        <asp:ListItem>子女</asp:ListItem>
        <asp:ListItem>兄弟姐妹</asp:ListItem>
        <asp:ListItem>朋友</asp:ListItem>
        <asp:ListItem>其他</asp:ListItem>
    </asp:DropDownList></p>
    <p>电话：<asp:TextBox ID="ugttel1" runat="server" /></p>
    <p>工作单位：<asp:TextBox ID="ugtcompany1" runat="server" /></p>
    <h3>紧急联系人2</h3>
    <p>姓名：<asp:TextBox ID="ugtname2" runat="server" /></p>
    <p>关系：<asp:DropDownList ID="ddl_ugtrelation2" runat="server">
        <asp:ListItem Value="">请选择</asp:ListItem>
        <asp:ListItem>父母</asp:ListItem>
        <asp:ListItem>配偶</asp:ListItem>
        <asp:ListItem>子女</asp:ListItem>
        <asp:ListItem>兄弟姐妹</asp:ListItem>
        <asp:ListItem>朋友</asp:ListItem>
        <asp:ListItem>其他</asp:ListItem>
    </asp:DropDownList></p>
    <p>电话：<asp:TextBox ID="ugttel2" runat="server" /></p>
    <p>工作单位：<asp:TextBox ID="ugtcompany2" runat="server" /></p>
    <asp:Button ID="btn_update" runat="server" Text="保存" OnClick="btn_update_Click" />
</asp:Content>
