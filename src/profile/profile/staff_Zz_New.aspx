<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.staff_zz_new" Title="转正" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script src="../js/jquery.min.js"></script>
    <p>员工号：<asp:TextBox ID="staffcode" runat="server" ClientIDMode="Static" onchange="fill(this.value)" /></p>
    <p>姓名：<asp:TextBox ID="displayname" runat="server" ClientIDMode="Static" /></p>
    <p>部门：<asp:TextBox ID="dept" runat="server" ClientIDMode="Static" /></p>
    <p>职务：<asp:TextBox ID="title" runat="server" ClientIDMode="Static" /></p>
    <p>原计划转正日期：<asp:TextBox ID="ozzdate" runat="server" ClientIDMode="Static" /></p>
    <p>实际转正日期：<asp:TextBox ID="zzdate" runat="server" /></p>
    <p>日期变化(月)：<asp:TextBox ID="monthchange" runat="server" /></p>
    <p>转正原因：<asp:TextBox ID="zzreason" runat="server" /></p>
    <p><asp:CheckBox ID="cb_update" runat="server" Text="转正日期到时更新员工档案" /></p>
    <p>附件：<asp:TextBox ID="txt_filename" runat="server" /></p>
    <p>备注：<asp:TextBox ID="txt_note" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
    <asp:Button ID="btn_update" runat="server" Text="保存" OnClick="btn_update_Click" />
    <asp:Button ID="btn_delete" runat="server" Text="删除" OnClick="btn_delete_Click" OnClientClick="return confirm('确定删除吗？')" />
    <script>
        // Fills name, department, title and planned date from the staff code.
        function fill(code) {
            $.get('ajax/get_displayname_byid.aspx', { staffcode_zz: code }, function (r) {
                var a = r.split('$');
                if (a.length == 4) { $('#displayname').val(a[0]); $('#dept').val(a[1]); $('#title').val(a[2]); $('#ozzdate').val(a[3]); }
            });
        }
    </script>
</asp:Content>
