<%@ Page Language="C#" MasterPageFile="staff.Master" AutoEventWireup="true" Inherits="profile.staff.kaoqin" Title="我的考勤" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>我的考勤</h2>
    <p>员工号：<asp:Label ID="lbl_staffcode" runat="server" />
        <asp:DropDownList ID="ddl_year" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_year_SelectedIndexChanged" />年
        <asp:DropDownList ID="ddl_month" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_month_SelectedIndexChanged" />月</p>
    <table id="tbl_cal" runat="server"></table>
</asp:Content>
