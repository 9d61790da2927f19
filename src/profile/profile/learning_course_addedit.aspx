<%@ Page Language="C#" MasterPageFile="learning.Master" AutoEventWireup="true" Inherits="profile.profile.learning_course_addedit" Title="课程" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/learning_js.aspx?index=1"></script>
    <asp:Panel ID="pnl_part1" runat="server">
        培训对象：<asp:DropDownList ID="ddl_faceto" runat="server"><asp:ListItem>全体人员</asp:ListItem><asp:ListItem>新入职或者初级人员</asp:ListItem><asp:ListItem>中层与中级管理人员</asp:ListItem><asp:ListItem>高层与高级管理人员</asp:ListItem></asp:DropDownList><br />
        类别：<asp:DropDownList ID="ddl_coursetype" runat="server"><asp:ListItem>内部培训</asp:ListItem><asp:ListItem>外部培训</asp:ListItem></asp:DropDownList><br />
        性质：<asp:DropDownList ID="ddl_types" runat="server"><asp:ListItem>必修</asp:ListItem><asp:ListItem>选修</asp:ListItem></asp:DropDownList><br />
        课程名称：<asp:TextBox ID="coursename" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="coursename" ErrorMessage="请输入课程名称" /><br />
        课程编号：<asp:TextBox ID="courseno" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="courseno" ErrorMessage="请输入课程编号" /><br />
        培训日期：<asp:TextBox ID="dt_coursedate" runat="server" /><asp:RequiredFieldValidator ID="rf_date" runat="server" ControlToValidate="dt_coursedate" ErrorMessage="请输入培训日期" /><br />
        课时：<asp:TextBox ID="during" runat="server" /><br />
        组织部门：<asp:TextBox ID="organize" runat="server" /><br />
        地点：<asp:TextBox ID="place" runat="server" /><br />
        讲师：<asp:TextBox ID="teacher" runat="server" /><br />
        人数：<asp:TextBox ID="number" runat="server" /><br />
        费用：<asp:TextBox ID="fee" runat="server" /><br />
        频次：<asp:DropDownList ID="freq" runat="server"><asp:ListItem>一次</asp:ListItem><asp:ListItem>每月</asp:ListItem><asp:ListItem>每季度</asp:ListItem><asp:ListItem>每年</asp:ListItem></asp:DropDownList><br />
        培训目的：<asp:TextBox ID="purpose" runat="server" TextMode="MultiLine" /><br />
    </asp:Panel>
    <p>课程资料：<asp:FileUpload ID="FileUpload1" runat="server" /> <asp:Button ID="btn_upload" runat="server" Text="上传" OnClick="btn_upload_Click" CausesValidation="false" /></p>
    <asp:GridView ID="gv_docs" runat="server" AutoGenerateColumns="false" OnRowCommand="gv_docs_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="文件"><ItemTemplate><a href="Binn.ashx?id=<%# Eval("id") %>&amp;guid=<%# Eval("guid") %>" target="_blank"><%# Eval("filename") %></a></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="size" HeaderText="大小(KB)" DataFormatString="{0:0.0}" />
            <asp:BoundField DataField="samaccount" HeaderText="上传人" />
            <asp:BoundField DataField="createdate" HeaderText="上传时间" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lb_del" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' CausesValidation="false" Text="删除" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:HiddenField ID="hf_guid" runat="server" />
    <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
    <asp:Button ID="btn_update" runat="server" Text="保存" OnClick="btn_update_Click" />
    <asp:Button ID="btn_del" runat="server" Text="删除" OnClick="btn_del_Click" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');" />
</asp:Content>
