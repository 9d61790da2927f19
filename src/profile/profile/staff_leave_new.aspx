<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.staff_leave_new" Title="离职登记" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script src="../js/jquery.min.js"></script>
    <script src="../js/bootstrap-switch/bootstrap-switch.min.js"></script>
    <link rel="stylesheet" href="../js/bootstrap-switch/bootstrap-switch.min.css" />
    <p>员工号：<asp:TextBox ID="staffcode" runat="server" ClientIDMode="Static" onchange="fill(this.value)" /></p>
    <p>姓名：<asp:TextBox ID="displayname" runat="server" ClientIDMode="Static" /></p>
    <p>部门：<asp:TextBox ID="dept" runat="server" ClientIDMode="Static" /></p>
    <p>职务：<asp:TextBox ID="title" runat="server" ClientIDMode="Static" /></p>
    <p>入职日期：<asp:TextBox ID="joindate" runat="server" ClientIDMode="Static" /></p>
    <p>工作年限：<asp:TextBox ID="workyear" runat="server" /></p>
    <p>离职日期：<asp:TextBox ID="leavedate" runat="server" /></p>
    <p>离职原因：<asp:TextBox ID="leavereason" runat="server" ClientIDMode="Static" /> <a href="javascript:window.open('ajax_profile/leaveReason.aspx', 'reason', 'width=500,height=400')">选择</a></p>
    <p>
        辞职报告 <input type="checkbox" class="switch" id="has_applyform" /><input type="hidden" name="hf_has_applyform" id="hf_has_applyform" value="0" />
        工作交接 <input type="checkbox" class="switch" id="has_handover" /><input type="hidden" name="hf_has_handover" id="hf_has_handover" value="0" />
        物品归还 <input type="checkbox" class="switch" id="has_goodsreturn" /><input type="hidden" name="hf_has_goodsreturn" id="hf_has_goodsreturn" value="0" />
        退工单 <input type="checkbox" class="switch" id="has_leaveform" /><input type="hidden" name="hf_has_leaveform" id="hf_has_leaveform" value="0" />
    </p>
    <p><asp:CheckBox ID="cb_update" runat="server" Text="确认离职时更新员工档案" /></p>
    <p>附件：<asp:TextBox ID="txt_filename" runat="server" /></p>
    <p>备注：<asp:TextBox ID="txt_note" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
    <asp:Button ID="btn_update" runat="server" Text="保存" OnClick="btn_update_Click" />
    <script>
        $('.switch').bootstrapSwitch();
        // The hidden fields carry the switches to the server.
        $('form').on('submit', function () { $('.switch').each(function () { $('#hf_' + this.id).val(this.checked ? 1 : 0); }); });
        // Fills name, department, title and join date from the staff code.
        function fill(code) {
            $.get('ajax/get_displayname_byid.aspx', { staffcode_leave: code }, function (r) {
                var a = r.split('$');
                if (a.length == 4) { $('#displayname').val(a[0]); $('#dept').val(a[1]); $('#title').val(a[2]); $('#joindate').val(a[3]); }
            });
        }
    </script>
</asp:Content>
