<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.learning_detail_edit" Title="修改培训" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>培训日期：<asp:TextBox ID="datetime" runat="server" /></p>
    <p>课时：<asp:TextBox ID="during" runat="server" /></p>
    <p>地点：<asp:TextBox ID="place" runat="server" /></p>
    <p>讲师：<asp:TextBox ID="teacher" runat="server" /></p>
    <asp:Button ID="edit" runat="server" Text="保存" OnClick="edit_Click" />
    <asp:Button ID="del" runat="server" Text="删除" OnClick="del_Click" OnClientClick="return confirm('确定删除吗？');" />
</asp:Content>
