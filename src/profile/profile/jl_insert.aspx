<%@ Page Language="C#" MasterPageFile="job.Master" AutoEventWireup="true" Inherits="profile.profile.jl_insert" Title="添加简历" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:PlaceHolder ID="ph_add" runat="server">
        <p>简历文件：<asp:FileUpload ID="fu1" runat="server" />
            <asp:RequiredFieldValidator ID="rf" runat="server" ControlToValidate="fu1" ErrorMessage="请选择文件" /></p>
    </asp:PlaceHolder>
    <p>期望薪资：<asp:DropDownList ID="ddl_wantsalary" runat="server" AppendDataBoundItems="true"><asp:ListItem Value=""></asp:ListItem></asp:DropDownList>
        应聘职位：<asp:DropDownList ID="ddl_wanttitle" runat="server" AppendDataBoundItems="true"><asp:ListItem Value=""></asp:ListItem></asp:DropDownList>
        应聘部门：<asp:DropDownList ID="ddl_wantdept" runat="server" AppendDataBoundItems="true"><asp:ListItem Value=""></asp:ListItem></asp:DropDownList>
        类别：<asp:DropDownList ID="ddl_cat" runat="server" /></p>
    <p>第一轮面试：日期 <asp:TextBox ID="ms1date" runat="server" /> 面试官 <asp:TextBox ID="ms1people" runat="server" />
        <asp:RadioButtonList ID="ms1result" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>未面试</asp:ListItem><asp:ListItem>通过</asp:ListItem><asp:ListItem>未通过</asp:ListItem></asp:RadioButtonList></p>
    <p>第二轮面试：日期 <asp:TextBox ID="ms2date" runat="server" /> 面试官 <asp:TextBox ID="ms2people" runat="server" />
        <asp:RadioButtonList ID="ms2result" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>未面试</asp:ListItem><asp:ListItem>通过</asp:ListItem><asp:ListItem>未通过</asp:ListItem></asp:RadioButtonList></p>
    <p>第三轮面试：日期 <asp:TextBox ID="ms3date" runat="server" /> 面试官 <asp:TextBox ID="ms3people" runat="server" />
        <asp:RadioButtonList ID="ms3result" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>未面试</asp:ListItem><asp:ListItem>通过</asp:ListItem><asp:ListItem>未通过</asp:ListItem></asp:RadioButtonList></p>
    <asp:Button ID="btn_upload" runat="server" Text="添加" OnClick="btn_upload_Click" />
    <asp:Button ID="btn_update" runat="server" Text="更新" OnClick="btn_update_Click" Visible="false" />
</asp:Content>
