<%@ Page Language="C#" MasterPageFile="staff.master" AutoEventWireup="true" Inherits="profile.profile.staff_staff_advsearch" Title="高级搜索" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script>
        // The date boxes call laydate() on click: it turns the clicked box into a date picker.
        function laydate() { var t = window.event.target; if (t.type != 'date') { t.type = 'date'; } }
    </script>
    <asp:Panel ID="pnl" runat="server"></asp:Panel>
    <p>
        出生日期：<asp:TextBox ID="txt_birthday1" runat="server" onclick="laydate();" /> - <asp:TextBox ID="txt_birthday2" runat="server" onclick="laydate();" />
        合同到期：<asp:TextBox ID="txt_ht1" runat="server" onclick="laydate();" /> - <asp:TextBox ID="txt_ht2" runat="server" onclick="laydate();" />
        <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
        <asp:Button ID="btn_export" runat="server" Text="导出Excel" OnClick="btn_export_Click" />
        共 <asp:Label ID="lbl_total" runat="server" /> 人
    </p>
    <asp:GridView ID="gv_list" runat="server" AllowPaging="true" PageSize="20" OnPageIndexChanging="gv_list_PageIndexChanging" EmptyDataText="没有员工"></asp:GridView>
</asp:Content>
