<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.job_job_addedit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>应聘人员</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnl_part1" runat="server">
            <p>姓名：<asp:TextBox ID="username" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="username" ErrorMessage="请填写姓名" />
                性别：<asp:RadioButtonList ID="rbl_sex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Selected="True">男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:RadioButtonList>
                年龄：<asp:TextBox ID="age" runat="server" />
                学历：<asp:DropDownList ID="ddl_study" runat="server" /></p>
            <p>手机：<asp:TextBox ID="mobile" runat="server" /> 邮箱：<asp:TextBox ID="email" runat="server" /> QQ：<asp:TextBox ID="qq" runat="server" /></p>
            <p>身高：<asp:TextBox ID="height" runat="server" /> 体重：<asp:TextBox ID="weight" runat="server" /> 民族：<asp:TextBox ID="nation" runat="server" />
                婚姻：<asp:RadioButtonList ID="rbl_marry" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Selected="True">未婚</asp:ListItem><asp:ListItem>已婚</asp:ListItem></asp:RadioButtonList>
                政治面貌：<asp:TextBox ID="politics" runat="server" /></p>
            <p>现住址：<asp:TextBox ID="address" runat="server" /> 户籍地址：<asp:TextBox ID="address2" runat="server" /></p>
            <p>毕业院校：<asp:TextBox ID="graduate" runat="server" /> 专业：<asp:TextBox ID="majorin" runat="server" />
                英语：<asp:TextBox ID="english" runat="server" /> 计算机：<asp:TextBox ID="jsj" runat="server" /></p>
            <p>应聘岗位：<asp:TextBox ID="wantjob" runat="server" /> 工作年限：<asp:DropDownList ID="ddl_workyear" runat="server" />
                应聘部门：<asp:DropDownList ID="ddl_dept" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_dept" ErrorMessage="请选择部门" />
                期望职位：<asp:DropDownList ID="ddl_hopetitle" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddl_hopetitle" ErrorMessage="请选择职位" /></p>
            <p>期望行业：<asp:TextBox ID="hopeindustry" runat="server" /> 期望工作地：<asp:TextBox ID="wantworkplace" runat="server" />
                目前薪资：<asp:TextBox ID="currentsalary" runat="server" /> 期望薪资：<asp:TextBox ID="wantsalary" runat="server" /></p>
            <p>到岗时间：<asp:TextBox ID="canjoinin" runat="server" /> 最近公司：<asp:TextBox ID="lastestcompany" runat="server" />
                最近职位：<asp:TextBox ID="lastesttitle" runat="server" /> 简历来源：<asp:TextBox ID="jianlisource" runat="server" /></p>
            <p>备注：<asp:TextBox ID="note" runat="server" TextMode="MultiLine" /></p>
            <p>照片：<asp:Label ID="lbl_avtor" runat="server" /></p>
            <p>教育经历：<asp:TextBox ID="edu" runat="server" TextMode="MultiLine" /></p>
            <p>工作经历：<asp:TextBox ID="workjl" runat="server" TextMode="MultiLine" /></p>
            <p>获奖证书：<asp:TextBox ID="jyzs" runat="server" TextMode="MultiLine" /></p>
            <p>自我评价：<asp:TextBox ID="selfcomm" runat="server" TextMode="MultiLine" /></p>
        </asp:Panel>
        <input type="hidden" id="hf_avtor" name="hf_avtor" />
        <p>附件：<asp:FileUpload ID="FileUpload1" runat="server" />
            <asp:Button ID="btn_upload" runat="server" Text="上传" OnClick="btn_upload_Click" CausesValidation="false" /></p>
        <asp:GridView ID="gv_docs" runat="server" AutoGenerateColumns="False" OnRowCommand="gv_docs_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="文件名">
                    <ItemTemplate><a href="Binn.ashx?id=<%# Eval("id") %>&amp;guid=<%# Eval("guid") %>" target="_blank"><%# Eval("filename") %></a></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ext" HeaderText="类型" />
                <asp:BoundField DataField="size" HeaderText="大小(KB)" DataFormatString="{0:0.0}" />
                <asp:BoundField DataField="samaccount" HeaderText="上传人" />
                <asp:BoundField DataField="createdate" HeaderText="上传时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lb_del" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' CausesValidation="false" Text="删除" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:HiddenField ID="hf_guid" runat="server" />
        <asp:Button ID="btnadd" runat="server" Text="添加" OnClick="btn_add_Click" />
        <asp:Button ID="btn_update" runat="server" Text="保存" OnClick="btn_update_Click" />
        <asp:Button ID="btn_del" runat="server" Text="删除" OnClick="btn_del_Click" CausesValidation="false" />
    </form>
</body>
</html>
