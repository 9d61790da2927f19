<%@ Page Language="C#" MasterPageFile="staff.Master" AutoEventWireup="true" Inherits="profile.staff.myprofile" Title="我的档案" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>我的档案</h2>
    <p><asp:Label ID="lbl_avtor" runat="server" /> 年龄：<%= age %>岁 <a href="updateprofile.aspx">修改联系方式</a></p>
    <asp:Panel ID="pnl" runat="server">
        <p>姓名：<asp:TextBox ID="displayname" runat="server" ReadOnly="true" /></p>
        <p>英文名：<asp:TextBox ID="enname" runat="server" ReadOnly="true" /></p>
        <p>员工号：<asp:TextBox ID="staffcode" runat="server" ReadOnly="true" /></p>
        <p>职位：<asp:TextBox ID="title" runat="server" ReadOnly="true" /></p>
        <p>部门：<asp:TextBox ID="dept" runat="server" ReadOnly="true" /></p>
        <p>域账户：<asp:TextBox ID="username" runat="server" ReadOnly="true" /></p>
        <p>性别：<asp:TextBox ID="sex" runat="server" ReadOnly="true" /></p>
        <p>办公室：<asp:TextBox ID="office" runat="server" ReadOnly="true" /></p>
        <p>公司邮箱：<asp:TextBox ID="email" runat="server" ReadOnly="true" /></p>
        <p>手机：<asp:TextBox ID="mobile" runat="server" ReadOnly="true" /></p>
        <p>电话：<asp:TextBox ID="tel" runat="server" ReadOnly="true" /></p>
        <p>证件类型：<asp:TextBox ID="idcardtype" runat="server" ReadOnly="true" /></p>
        <p>证件号：<asp:TextBox ID="idcard" runat="server" ReadOnly="true" /></p>
        <p>员工状态：<asp:TextBox ID="status" runat="server" ReadOnly="true" /></p>
        <p>员工类型：<asp:TextBox ID="prop" runat="server" ReadOnly="true" /></p>
        <p>岗位：<asp:TextBox ID="position" runat="server" ReadOnly="true" /></p>
        <p>职级：<asp:TextBox ID="rank" runat="server" ReadOnly="true" /></p>
        <p>政治面貌：<asp:TextBox ID="politics" runat="server" ReadOnly="true" /></p>
        <p>出生日期：<asp:TextBox ID="dt_birthday" runat="server" ReadOnly="true" /></p>
        <p>入职日期：<asp:TextBox ID="dt_joinin" runat="server" ReadOnly="true" /></p>
        <p>离职日期：<asp:TextBox ID="dt_leavedate" runat="server" ReadOnly="true" /></p>
        <p>试用开始日期：<asp:TextBox ID="dt_shiyongstart" runat="server" ReadOnly="true" /></p>
        <p>试用结束日期：<asp:TextBox ID="dt_shiyongend" runat="server" ReadOnly="true" /></p>
        <p>转正日期：<asp:TextBox ID="dt_zzdate" runat="server" ReadOnly="true" /></p>
        <p>合同开始日期：<asp:TextBox ID="dt_htstart" runat="server" ReadOnly="true" /></p>
        <p>合同结束日期：<asp:TextBox ID="dt_htend" runat="server" ReadOnly="true" /></p>
        <p>首次参加工作日期：<asp:TextBox ID="dt_firstworkdate" runat="server" ReadOnly="true" /></p>
        <p>毕业院校：<asp:TextBox ID="graduate" runat="server" ReadOnly="true" /></p>
        <p>专业：<asp:TextBox ID="majorin" runat="server" ReadOnly="true" /></p>
        <p>学历学位：<asp:TextBox ID="study" runat="server" ReadOnly="true" /></p>
        <p>简历来源：<asp:TextBox ID="jianlisource" runat="server" ReadOnly="true" /></p>
        <p>国籍：<asp:TextBox ID="country" runat="server" ReadOnly="true" /></p>
        <p>籍贯：<asp:TextBox ID="province2" runat="server" ReadOnly="true" /></p>
        <p>民族：<asp:TextBox ID="nation" runat="server" ReadOnly="true" /></p>
        <p>婚姻：<asp:TextBox ID="marry" runat="server" ReadOnly="true" /></p>
        <p>子女信息：<asp:TextBox ID="haschild" runat="server" ReadOnly="true" /></p>
        <p>血型：<asp:TextBox ID="blood" runat="server" ReadOnly="true" /></p>
        <p>私人手机：<asp:TextBox ID="privatemobile" runat="server" ReadOnly="true" /></p>
        <p>私人邮件：<asp:TextBox ID="privateemail" runat="server" ReadOnly="true" /></p>
        <p>QQ：<asp:TextBox ID="qq" runat="server" ReadOnly="true" /></p>
        <p>微信：<asp:TextBox ID="weixin" runat="server" ReadOnly="true" /></p>
        <p>目前居住地址：<asp:TextBox ID="address" runat="server" ReadOnly="true" /></p>
        <p>户口所在地址：<asp:TextBox ID="address2" runat="server" ReadOnly="true" /></p>
        <p>紧急联系人：<asp:TextBox ID="urgentcontactpeople" runat="server" ReadOnly="true" /></p>
        <p>紧急联系人电话：<asp:TextBox ID="urgentcontacttel" runat="server" ReadOnly="true" /></p>
        <p>紧急联系人2：<asp:TextBox ID="urgentcontactpeople2" runat="server" ReadOnly="true" /></p>
        <p>紧急联系人2电话：<asp:TextBox ID="urgentcontacttel2" runat="server" ReadOnly="true" /></p>
        <p>备用1：<asp:TextBox ID="prev1" runat="server" ReadOnly="true" /></p>
        <p>备用2：<asp:TextBox ID="prev2" runat="server" ReadOnly="true" /></p>
        <p>社保类型：<asp:TextBox ID="shebaotype" runat="server" ReadOnly="true" /></p>
        <p>社保号：<asp:TextBox ID="shebaono" runat="server" ReadOnly="true" /></p>
        <p>医保号：<asp:TextBox ID="yibaono" runat="server" ReadOnly="true" /></p>
        <p>公积金号：<asp:TextBox ID="gjjno" runat="server" ReadOnly="true" /></p>
        <p>工资开户行：<asp:TextBox ID="bankname" runat="server" ReadOnly="true" /></p>
        <p>工资卡号：<asp:TextBox ID="bankcardno" runat="server" ReadOnly="true" /></p>
        <p>合同编号：<asp:TextBox ID="contractno" runat="server" ReadOnly="true" /></p>
        <p>合同归属：<asp:TextBox ID="contractbelongto" runat="server" ReadOnly="true" /></p>
        <p>档案编号：<asp:TextBox ID="profilecode" runat="server" ReadOnly="true" /></p>
        <p>备用3：<asp:TextBox ID="prev3" runat="server" ReadOnly="true" /></p>
        <p>备注：<asp:TextBox ID="note" runat="server" ReadOnly="true" /></p>
    </asp:Panel>
    <h3>教育经历</h3><p><asp:Label ID="lbl_edu" runat="server" /></p>
    <h3>工作经历</h3><p><asp:Label ID="lbl_works" runat="server" /></p>
    <h3>职称</h3><p><asp:Label ID="lbl_tech" runat="server" /></p>
    <h3>晋升</h3><p><asp:Label ID="lbl_promote" runat="server" /></p>
    <h3>奖惩</h3><p><asp:Label ID="lbl_jc" runat="server" /></p>
    <h3>其他</h3><p><asp:Label ID="lbl_other" runat="server" /></p>
</asp:Content>
