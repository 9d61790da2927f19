<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.profile_detail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>员工信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>员工信息</h2>
        <asp:Panel ID="pnl_contents" runat="server">
            <table class="form">
                <tr><td>姓名</td><td><asp:Label ID="lbl_displayname" runat="server" /></td></tr>
                <tr><td>照片</td><td><asp:Literal ID="avtor" runat="server" /></td></tr>
                <tr><td>英文名</td><td><asp:Label ID="lbl_enname" runat="server" /></td></tr>
                <tr><td>员工号</td><td><asp:Label ID="lbl_staffcode" runat="server" /></td></tr>
                <tr><td>职位</td><td><asp:Label ID="lbl_title" runat="server" /></td></tr>
                <tr><td>部门</td><td><asp:Label ID="lbl_dept" runat="server" /></td></tr>
                <tr><td>系统登录名</td><td><asp:Label ID="lbl_username" runat="server" /></td></tr>
                <tr><td>性别</td><td><asp:Label ID="lbl_sex" runat="server" /></td></tr>
                <tr><td>办公地点</td><td><asp:Label ID="lbl_office" runat="server" /></td></tr>
                <tr><td>公司邮箱</td><td><asp:Label ID="lbl_email" runat="server" /></td></tr>
                <tr><td>手机</td><td><asp:Label ID="lbl_mobile" runat="server" /></td></tr>
                <tr><td>电话</td><td><asp:Label ID="lbl_tel" runat="server" /></td></tr>
                <tr><td>传真</td><td><asp:Label ID="lbl_fax" runat="server" /></td></tr>
                <tr><td>直接上级</td><td><asp:Label ID="lbl_supermgr" runat="server" /></td></tr>
                <tr><td>证件类型</td><td><asp:Label ID="lbl_idcardtype" runat="server" /></td></tr>
                <tr><td>证件号</td><td><asp:Label ID="lbl_idcard" runat="server" /></td></tr>
                <tr><td>年龄</td><td><asp:Literal ID="age" runat="server" /></td></tr>
                <tr><td>员工状态</td><td><asp:Label ID="lbl_status" runat="server" /></td></tr>
                <tr><td>职级</td><td><asp:Label ID="lbl_rank" runat="server" /></td></tr>
                <tr><td>政治面貌</td><td><asp:Label ID="lbl_politics" runat="server" /></td></tr>
                <tr><td>出生日期</td><td><asp:Label ID="dt_birthday" runat="server" /></td></tr>
                <tr><td>入职日期</td><td><asp:Label ID="dt_joinin" runat="server" /></td></tr>
                <tr><td>离职日期</td><td><asp:Label ID="dt_leavedate" runat="server" /></td></tr>
                <tr><td>试用开始</td><td><asp:Label ID="dt_shiyongstart" runat="server" /></td></tr>
                <tr><td>试用结束</td><td><asp:Label ID="dt_shiyongend" runat="server" /></td></tr>
                <tr><td>转正日期</td><td><asp:Label ID="dt_zzdate" runat="server" /></td></tr>
                <tr><td>合同开始</td><td><asp:Label ID="dt_htstart" runat="server" /></td></tr>
                <tr><td>合同结束</td><td><asp:Label ID="dt_htend" runat="server" /></td></tr>
                <tr><td>首次参加工作</td><td><asp:Label ID="dt_firstworkdate" runat="server" /></td></tr>
                <tr><td>毕业院校</td><td><asp:Label ID="lbl_graduate" runat="server" /></td></tr>
                <tr><td>专业</td><td><asp:Label ID="lbl_majorin" runat="server" /></td></tr>
                <tr><td>学历</td><td><asp:Label ID="ddl_study" runat="server" /></td></tr>
                <tr><td>工种</td><td><asp:Label ID="lbl_worktype" runat="server" /></td></tr>
                <tr><td>简历来源</td><td><asp:Label ID="lbl_jianlisource" runat="server" /></td></tr>
                <tr><td>国籍</td><td><asp:Label ID="lbl_country" runat="server" /></td></tr>
                <tr><td>籍贯</td><td><asp:Label ID="lbl_province2" runat="server" /></td></tr>
                <tr><td>民族</td><td><asp:Label ID="lbl_nation" runat="server" /></td></tr>
                <tr><td>婚姻</td><td><asp:Label ID="lbl_marry" runat="server" /></td></tr>
                <tr><td>子女</td><td><asp:Label ID="lbl_haschild" runat="server" /></td></tr>
                <tr><td>血型</td><td><asp:Label ID="lbl_blood" runat="server" /></td></tr>
                <tr><td>私人手机</td><td><asp:Label ID="lbl_privatemobile" runat="server" /></td></tr>
                <tr><td>私人邮箱</td><td><asp:Label ID="lbl_privateemail" runat="server" /></td></tr>
                <tr><td>QQ</td><td><asp:Label ID="lbl_qq" runat="server" /></td></tr>
                <tr><td>微信</td><td><asp:Label ID="lbl_weixin" runat="server" /></td></tr>
                <tr><td>目前居住地址</td><td><asp:Label ID="lbl_address" runat="server" /></td></tr>
                <tr><td>户口所在地址</td><td><asp:Label ID="lbl_address2" runat="server" /></td></tr>
                <tr><td>紧急联系人1</td><td><asp:Label ID="lbl_urgentcontactpeople" runat="server" /></td></tr>
                <tr><td>紧急联系人1电话</td><td><asp:Label ID="lbl_urgentcontacttel" runat="server" /></td></tr>
                <tr><td>紧急联系人2</td><td><asp:Label ID="lbl_urgentcontactpeople2" runat="server" /></td></tr>
                <tr><td>紧急联系人2电话</td><td><asp:Label ID="lbl_urgentcontacttel2" runat="server" /></td></tr>
                <tr><td>备用1</td><td><asp:Label ID="lbl_prev1" runat="server" /></td></tr>
                <tr><td>备用2</td><td><asp:Label ID="lbl_prev2" runat="server" /></td></tr>
                <tr><td>社保类型</td><td><asp:Label ID="lbl_shebaotype" runat="server" /></td></tr>
                <tr><td>社保号</td><td><asp:Label ID="lbl_shebaono" runat="server" /></td></tr>
                <tr><td>医保号</td><td><asp:Label ID="lbl_yibaono" runat="server" /></td></tr>
                <tr><td>公积金号</td><td><asp:Label ID="lbl_gjjno" runat="server" /></td></tr>
                <tr><td>工资开户行</td><td><asp:Label ID="lbl_bankname" runat="server" /></td></tr>
                <tr><td>工资卡号</td><td><asp:Label ID="lbl_bankcardno" runat="server" /></td></tr>
                <tr><td>合同编号</td><td><asp:Label ID="lbl_contractno" runat="server" /></td></tr>
                <tr><td>合同归属</td><td><asp:Label ID="lbl_contractbelongto" runat="server" /></td></tr>
                <tr><td>档案编号</td><td><asp:Label ID="lbl_profilecode" runat="server" /></td></tr>
                <tr><td>备用3</td><td><asp:Label ID="lbl_prev3" runat="server" /></td></tr>
                <tr><td>备用4</td><td><asp:Label ID="lbl_prev4" runat="server" /></td></tr>
            </table>
        </asp:Panel>
    </form>
</body>
</html>
