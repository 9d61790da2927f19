<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.staff_staff_contract" Title="员工合同" %>
<%@ Register Src="~/UserControls/staff_bottom.ascx" TagPrefix="uc" TagName="staff_bottom" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        function Pop(url, w, h, title) {
            var d = document.createElement('div');
            d.innerHTML = '<b>' + title + '</b> <a href="###" onclick="location.reload();return false;">关闭</a><br /><iframe src="' + url + '" width="' + w + '" height="' + h + '"></iframe>';
            document.body.appendChild(d);
        }
    </script>
    <h3><asp:Label ID="lbl_name" runat="server" /> 的合同</h3>
    <p><a href="###" onclick="Pop('staff_staff_contract_addedit.aspx?staffid=<%=staffid%>',1000,580,'添加合同'); return false;">添加合同</a></p>
    <table>
        <tr><th>合同类别</th><th>合同编号</th><th>合同名称</th><th>合同状态</th><th>结束日期</th><th>附件</th><th>操作</th></tr>
        <asp:Literal ID="lt_contract" runat="server" />
    </table>
    <uc:staff_bottom ID="staff_bottom" runat="server" />
</asp:Content>
