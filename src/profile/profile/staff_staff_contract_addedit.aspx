<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.staff_staff_contract_addedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>劳动合同</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnl_part1" runat="server">
            <p>合同类别：<asp:DropDownList ID="ddl_contracttype" runat="server" /></p>
            <p>合同名称：<asp:TextBox ID="contractname" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="contractname" ErrorMessage="请输入合同名称" /></p>
            <p>姓名：<asp:TextBox ID="displayname" runat="server" />
                员工号：<asp:TextBox ID="staffcode" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="staffcode" ErrorMessage="请输入员工号" /></p>
            <p>合同编号：<asp:TextBox ID="contractno" runat="server" />
                经办人：<asp:TextBox ID="opusername" runat="server" /></p>
            <p>合同开始：<asp:TextBox ID="dt_begintime" runat="server" />
                合同结束：<asp:TextBox ID="dt_endtime" runat="server" />
                签订日期：<asp:TextBox ID="dt_orderdate" runat="server" /></p>
            <p>合同状态：<asp:RadioButtonList ID="rbl_contractstatus" runat="server" RepeatDirection="Horizontal" /></p>
        </asp:Panel>
        <p>附件：<asp:FileUpload ID="FileUpload1" runat="server" />
            <asp:Button ID="btn_upload" runat="server" Text="上传" OnClick="btn_upload_Click" CausesValidation="false" /></p>
        <asp:GridView ID="gv_docs" runat="server" AutoGenerateColumns="false" OnRowCommand="gv_docs_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="文件名">
                    <ItemTemplate><a href="Binn.ashx?id=<%#Eval("id")%>&guid=<%#Eval("guid")%>" target="_blank"><%#HttpUtility.HtmlEncode(Eval("filename"))%></a></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="size" HeaderText="大小(KB)" />
                <asp:BoundField DataField="samaccount" HeaderText="上传人" />
                <asp:BoundField DataField="createdate" HeaderText="上传时间" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lb_del" runat="server" CommandName="del" CommandArgument='<%#Eval("id")%>' CausesValidation="false" Text="删除" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:HiddenField ID="hf_guid" runat="server" />
        <asp:HiddenField ID="hf_staffid" runat="server" />
        <asp:HiddenField ID="hf_displayname" runat="server" />
        <asp:HiddenField ID="hf_staffcode" runat="server" />
        <asp:Button ID="add" runat="server" Text="添加" OnClick="btn_add_Click" />
        <asp:Button ID="update" runat="server" Text="保存" OnClick="btn_update_Click" />
        <asp:Button ID="del" runat="server" Text="删除" OnClick="btn_del_Click" OnClientClick="return confirm('确定删除？');" CausesValidation="false" />
    </form>
</body>
</html>
