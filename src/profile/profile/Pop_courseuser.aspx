<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.Pop_courseuser" %>
<%@ Register Assembly="HrWeb" Namespace="Dotnetcms.Controls" TagPrefix="cc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>添加参训人员</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="courseno" runat="server" />
        <asp:HiddenField ID="hf_types" runat="server" />
        <p>部门：<asp:DropDownList ID="ddl_dept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_dept_SelectedIndexChanged"><asp:ListItem Value="">==所有部门==</asp:ListItem></asp:DropDownList>
            姓名：<asp:TextBox ID="txt_username" runat="server" />
            <asp:Button ID="Search" runat="server" Text="查询" OnClick="Search_Click" />
            <asp:CheckBox ID="cb_hidecourse" runat="server" AutoPostBack="true" OnCheckedChanged="cb_hidecourse_CheckedChanged" Text="隐藏已参加此课程的人员" /></p>
        <cc:xMover ID="BhMover1" runat="server" />
        <asp:Button ID="Add" runat="server" Text="确定" OnClick="Add_Click" />
        <asp:Button ID="Close" runat="server" Text="关闭" OnClientClick="window.close();return false;" />
    </form>
</body>
</html>
