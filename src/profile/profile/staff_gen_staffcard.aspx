<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.staff_gen_staffcard" Title="员工卡" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="staffcard">
        <img src="../uploads/staff/<%=staffcode%>.jpg" onerror="this.src='../uploads/staff/nopic.jpg'" />
        <p>姓名：<asp:Label ID="lbl_displayname" runat="server" /></p>
        <p>部门：<asp:Label ID="lbl_dept" runat="server" /></p>
        <p>员工号：<asp:Label ID="lbl_staffcode" runat="server" /></p>
    </div>
</asp:Content>
