<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.Staff_View" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>员工档案</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>员工档案</h2>
        <asp:Panel ID="pnl" runat="server">
            <asp:Literal ID="lbl_avtor" runat="server" />
            <table class="form">
                <tr><td>姓名</td><td><asp:Label ID="displayname" runat="server" /></td></tr>
                <tr><td>员工号</td><td><asp:Label ID="staffcode" runat="server" /></td></tr>
                <tr><td>英文名</td><td><asp:Label ID="enname" runat="server" /></td></tr>
                <tr><td>职位</td><td><asp:Label ID="title" runat="server" /></td></tr>
                <tr><td>部门</td><td><asp:Label ID="ddl_dept" runat="server" /></td></tr>
                <tr><td>系统登录名</td><td><asp:Label ID="username" runat="server" /></td></tr>
                <tr><td>办公地点</td><td><asp:Label ID="office" runat="server" /></td></tr>
                <tr><td>公司邮箱</td><td><asp:Label ID="email" runat="server" /></td></tr>
                <tr><td>电话</td><td><asp:Label ID="tel" runat="server" /></td></tr>
                <tr><td>传真</td><td><asp:Label ID="fax" runat="server" /></td></tr>
                <tr><td>性别</td><td><asp:Label ID="sex" runat="server" /></td></tr>
                <tr><td>手机</td><td><asp:Label ID="mobile" runat="server" /></td></tr>
                <tr><td>证件类型</td><td><asp:Label ID="idcardtype" runat="server" /></td></tr>
                <tr><td>证件号</td><td><asp:Label ID="idcard" runat="server" /></td></tr>
                <tr><td>入职日期</td><td><asp:Label ID="dt_joinin" runat="server" /></td></tr>
                <tr><td>合同到期</td><td><asp:Label ID="dt_expireto" runat="server" /></td></tr>
                <tr><td>员工状态</td><td><asp:Label ID="status" runat="server" /></td></tr>
                <tr><td>直接上级</td><td><asp:Label ID="supermgr" runat="server" /></td></tr>
                <tr><td>国籍</td><td><asp:Label ID="country" runat="server" /></td></tr>
                <tr><td>籍贯</td><td><asp:Label ID="province2" runat="server" /></td></tr>
                <tr><td>民族</td><td><asp:Label ID="nation" runat="server" /></td></tr>
                <tr><td>出生日期</td><td><asp:Label ID="dt_birthday" runat="server" /></td></tr>
                <tr><td>血型</td><td><asp:Label ID="blood" runat="server" /></td></tr>
                <tr><td>私人手机</td><td><asp:Label ID="privatemobile" runat="server" /></td></tr>
                <tr><td>私人邮箱</td><td><asp:Label ID="privateemail" runat="server" /></td></tr>
                <tr><td>政治面貌</td><td><asp:Label ID="politics" runat="server" /></td></tr>
                <tr><td>QQ</td><td><asp:Label ID="qq" runat="server" /></td></tr>
                <tr><td>微信</td><td><asp:Label ID="weixin" runat="server" /></td></tr>
                <tr><td>毕业院校</td><td><asp:Label ID="graduate" runat="server" /></td></tr>
                <tr><td>专业</td><td><asp:Label ID="majorin" runat="server" /></td></tr>
                <tr><td>学历</td><td><asp:Label ID="study" runat="server" /></td></tr>
                <tr><td>婚姻</td><td><asp:Label ID="rbl_marry" runat="server" /></td></tr>
                <tr><td>目前居住地址</td><td><asp:Label ID="address" runat="server" /></td></tr>
                <tr><td>户口所在地址</td><td><asp:Label ID="address2" runat="server" /></td></tr>
                <tr><td>备用1</td><td><asp:Label ID="prev1" runat="server" /></td></tr>
                <tr><td>备用2</td><td><asp:Label ID="prev2" runat="server" /></td></tr>
                <tr><td>备用3</td><td><asp:Label ID="prev3" runat="server" /></td></tr>
                <tr><td>备用4</td><td><asp:Label ID="prev4" runat="server" /></td></tr>
                <tr><td>社保类型</td><td><asp:Label ID="rbl_shebaotype" runat="server" /></td></tr>
                <tr><td>社保号</td><td><asp:Label ID="shebaono" runat="server" /></td></tr>
                <tr><td>医保号</td><td><asp:Label ID="yibaono" runat="server" /></td></tr>
                <tr><td>公积金号</td><td><asp:Label ID="gjjno" runat="server" /></td></tr>
                <tr><td>工资开户行</td><td><asp:Label ID="bankname" runat="server" /></td></tr>
                <tr><td>工资卡号</td><td><asp:Label ID="bankcardno" runat="server" /></td></tr>
                <tr><td>合同编号</td><td><asp:Label ID="contractno" runat="server" /></td></tr>
                <tr><td>合同归属</td><td><asp:Label ID="contractbelongto" runat="server" /></td></tr>
                <tr><td>工种</td><td><asp:Label ID="worktype" runat="server" /></td></tr>
                <tr><td>职级</td><td><asp:Label ID="ddl_rank" runat="server" /></td></tr>
                <tr><td>紧急联系人</td><td><asp:Label ID="urgentcontactpeople" runat="server" /></td></tr>
                <tr><td>紧急联系人电话</td><td><asp:Label ID="urgentcontacttel" runat="server" /></td></tr>
                <tr><td>备用5</td><td><asp:Label ID="prev5" runat="server" /></td></tr>
                <tr><td>备用6</td><td><asp:Label ID="prev6" runat="server" /></td></tr>
                <tr><td>备用7</td><td><asp:Label ID="prev7" runat="server" /></td></tr>
                <tr><td>备用8</td><td><asp:Label ID="prev8" runat="server" /></td></tr>
                <tr><td>备注</td><td><asp:Label ID="note" runat="server" /></td></tr>
            </table>
        </asp:Panel>
        <h3>履历</h3>
        <table class="form">
            <tr><td>教育经历</td><td><asp:Label ID="edu" runat="server" /></td></tr>
            <tr><td>工作经历</td><td><asp:Label ID="works" runat="server" /></td></tr>
            <tr><td>专业技能</td><td><asp:Label ID="spec" runat="server" /></td></tr>
            <tr><td>晋升记录</td><td><asp:Label ID="promote" runat="server" /></td></tr>
            <tr><td>奖惩记录</td><td><asp:Label ID="jc" runat="server" /></td></tr>
            <tr><td>其他</td><td><asp:Label ID="prev" runat="server" /></td></tr>
        </table>
        <h3>合同</h3>
        <table class="list">
            <tr><th>合同类型</th><th>合同编号</th><th>合同名称</th><th>合同状态</th><th>到期日期</th><th>附件</th></tr>
            <asp:Literal ID="lt_ht" runat="server" />
        </table>
        <asp:Label ID="attachlists" runat="server" />
    </form>
</body>
</html>
