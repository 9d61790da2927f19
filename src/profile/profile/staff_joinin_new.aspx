<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.staff_joinin_new" Title="新增入职" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script src="../js/jquery.min.js"></script>
    <p>姓名：<asp:TextBox ID="displayname" runat="server" ClientIDMode="Static" /></p>
    <p>员工号：<asp:TextBox ID="staffcode" runat="server" ClientIDMode="Static" /></p>
    <p>部门：<asp:TextBox ID="dept" runat="server" ClientIDMode="Static" /></p>
    <p>职务：<asp:TextBox ID="title" runat="server" ClientIDMode="Static" /></p>
    <p>入职日期：<asp:TextBox ID="joindate" runat="server" ClientIDMode="Static" /></p>
    <p>已交材料：
        <label><input type="checkbox" class="has" id="has_idcard" />员工身份证</label>
        <label><input type="checkbox" class="has" id="has_healthform" />体检报告</label>
        <label><input type="checkbox" class="has" id="has_leaveform" />前公司离职证明</label>
        <label><input type="checkbox" class="has" id="has_bankcard" />工资银行卡</label>
        <label><input type="checkbox" class="has" id="has_gradcert" />毕业证书</label>
        <label><input type="checkbox" class="has" id="has_procert" />职称证书</label>
        <label><input type="checkbox" class="has" id="has_contract" />劳动合同</label>
    </p>
    <input type="button" value="保存" onclick="save()" />
    <script>
        // Registers the new joiner through profile_join_ajax.aspx (t=new).
        function save() {
            if ($('#displayname').val() == '') { alert('请输入姓名'); return; }
            var data = { displayname: $('#displayname').val(), staffcode: $('#staffcode').val(), dept: $('#dept').val(), title: $('#title').val(), joindate: $('#joindate').val() };
            $('.has').each(function () { data[this.id] = this.checked ? 1 : 0; });
            $.post('profile_join_ajax.aspx?t=new', data, function () { alert('添加成功'); parent.layer.closeAll(); });
        }
    </script>
</asp:Content>
