<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.print" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>员工档案</title>
    <script>
        // Word export (filetype=doc): the page itself, saved as a .doc file.
        function doc() {
            var a = document.createElement('a');
            a.href = URL.createObjectURL(new Blob(['\ufeff' + document.documentElement.outerHTML], { type: 'application/msword' }));
            a.download = 'staff.doc';
            document.body.appendChild(a);
            a.click();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>员工档案</h2>
        <asp:Literal ID="lbl_avtor" runat="server" />
        <p>年龄：<asp:Label ID="age" runat="server" /></p>
        <asp:Panel ID="pnl" runat="server">
            <table class="form">
                <tr><td>姓名</td><td><asp:Label ID="displayname" runat="server" /></td></tr>
                <tr><td>员工号</td><td><asp:Label ID="staffcode" runat="server" /></td></tr>
                <tr><td>性别</td><td><asp:Label ID="sex" runat="server" /></td></tr>
                <tr><td>出生日期</td><td><asp:Label ID="dt_birthday" runat="server" /></td></tr>
                <tr><td>民族</td><td><asp:Label ID="nation" runat="server" /></td></tr>
                <tr><td>籍贯</td><td><asp:Label ID="province2" runat="server" /></td></tr>
                <tr><td>政治面貌</td><td><asp:Label ID="politics" runat="server" /></td></tr>
                <tr><td>婚姻</td><td><asp:Label ID="marry" runat="server" /></td></tr>
                <tr><td>证件号</td><td><asp:Label ID="idcard" runat="server" /></td></tr>
                <tr><td>部门</td><td><asp:Label ID="dept" runat="server" /></td></tr>
                <tr><td>职位</td><td><asp:Label ID="title" runat="server" /></td></tr>
                <tr><td>职称</td><td><asp:Label ID="position" runat="server" /></td></tr>
                <tr><td>入职日期</td><td><asp:Label ID="dt_joinin" runat="server" /></td></tr>
                <tr><td>转正日期</td><td><asp:Label ID="dt_zzdate" runat="server" /></td></tr>
                <tr><td>合同结束</td><td><asp:Label ID="dt_htend" runat="server" /></td></tr>
                <tr><td>手机</td><td><asp:Label ID="mobile" runat="server" /></td></tr>
                <tr><td>公司邮箱</td><td><asp:Label ID="email" runat="server" /></td></tr>
                <tr><td>毕业院校</td><td><asp:Label ID="graduate" runat="server" /></td></tr>
                <tr><td>专业</td><td><asp:Label ID="majorin" runat="server" /></td></tr>
                <tr><td>学历</td><td><asp:Label ID="study" runat="server" /></td></tr>
                <tr><td>目前居住地址</td><td><asp:Label ID="address" runat="server" /></td></tr>
                <tr><td>户口所在地址</td><td><asp:Label ID="address2" runat="server" /></td></tr>
                <tr><td>紧急联系人</td><td><asp:Label ID="urgentcontactpeople" runat="server" /></td></tr>
                <tr><td>紧急联系人电话</td><td><asp:Label ID="urgentcontacttel" runat="server" /></td></tr>
                <tr><td>备注</td><td><asp:Label ID="note" runat="server" /></td></tr>
            </table>
        </asp:Panel>
        <table class="form">
            <tr><td>教育经历</td><td><asp:Label ID="edu" runat="server" /></td></tr>
            <tr><td>工作经历</td><td><asp:Label ID="works" runat="server" /></td></tr>
            <tr><td>专业技能</td><td><asp:Label ID="tech" runat="server" /></td></tr>
            <tr><td>晋升记录</td><td><asp:Label ID="promote" runat="server" /></td></tr>
            <tr><td>奖惩记录</td><td><asp:Label ID="jc" runat="server" /></td></tr>
            <tr><td>其他</td><td><asp:Label ID="other" runat="server" /></td></tr>
        </table>
    </form>
</body>
</html>
