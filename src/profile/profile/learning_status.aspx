<%@ Page Language="C#" MasterPageFile="learning.Master" AutoEventWireup="true" Inherits="profile.profile.learning_status" Title="培训统计" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/learning_config_js.aspx?index=4"></script>
    <p>课程：<asp:TextBox ID="txt_coursename" runat="server" /> 部门：<asp:TextBox ID="txt_dept" runat="server" />
        日期：<asp:TextBox ID="txt_from" runat="server" /> 至 <asp:TextBox ID="txt_to" runat="server" />
        <asp:Button ID="btn_search" runat="server" Text="统计" OnClick="btn_search_Click" /></p>
    <p>课程数：<asp:Label ID="lbl_coursenum" runat="server" /> 参训人次：<asp:Label ID="lbl_num" runat="server" /></p>
    <asp:GridView ID="gv_list" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="dept" HeaderText="部门" />
            <asp:BoundField DataField="c" HeaderText="参训人次" />
        </Columns>
    </asp:GridView>
</asp:Content>
