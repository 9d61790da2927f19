<%@ Page Language="C#" MasterPageFile="../simple.master" AutoEventWireup="true" Inherits="profile.profile.ajax_profile.changeDept" Title="调整部门" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>部门：<asp:DropDownList ID="ddl_dept" runat="server" /><asp:RequiredFieldValidator ID="rf_dept" runat="server" ControlToValidate="ddl_dept" InitialValue="" ErrorMessage="请选择部门" Display="Dynamic" /></p>
    <asp:Panel ID="pnl_batch" runat="server"><asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" /></asp:Panel>
    <asp:Panel ID="pnl_single" runat="server"><asp:Button ID="btn_single" runat="server" Text="保存" OnClick="btn_single_Click" /></asp:Panel>
</asp:Content>
