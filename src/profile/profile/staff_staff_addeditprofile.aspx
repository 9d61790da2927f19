<%@ Page Language="C#" MasterPageFile="staff.master" AutoEventWireup="true" Inherits="learning.learning.staff_staff_addeditprofile" Title="员工档案" %>
<%@ Register Src="~/UserControls/staff_bottom.ascx" TagPrefix="uc" TagName="staff_bottom" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/staff_js.aspx?index=0&amp;staffid=<%=staffid%>"></script>
    <script>
        function upavtor() { window.open('../simpleupload.aspx?t=avtor&staffcode=' + encodeURIComponent(document.getElementById('staffcode').value), 'avtor', 'width=400,height=200'); }
        function setAvtor(path) { var img = document.getElementById('avtor'); img.src = '../' + path + '?' + new Date().getTime(); img.parentNode.href = img.src; }
        function changedept() { pop('ajax_profile/changeDept.aspx?staffid=<%=staffid%>'); }
        function setdept(name) { var d = document.getElementById('ddl_deptid'); for (var i = 0; i < d.options.length; i++) { if (d.options[i].text == name) { d.selectedIndex = i; } } }
    </script>
    <p>
        <asp:Button ID="add2" runat="server" Text="添加" OnClick="add_Click" />
        <asp:LinkButton ID="update2" runat="server" Text="保存" OnClick="update_Click" />
        <asp:LinkButton ID="del2" runat="server" Text="删除" OnClick="del_Click" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');" />
    </p>
    <asp:Panel ID="pnl" runat="server">
        <table class="form">
            <tr><td>姓名</td><td><asp:TextBox ID="displayname" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="displayname" ErrorMessage="请输入姓名" Display="Dynamic" /></td></tr>
            <tr><td>英文名</td><td><asp:TextBox ID="enname" runat="server" /></td></tr>
            <tr><td>照片</td><td><asp:Label ID="lbl_avtor" runat="server" /> <a href="javascript:upavtor()">上传照片</a></td></tr>
            <tr><td>员工号</td><td><asp:TextBox ID="staffcode" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="staffcode" ErrorMessage="请输入员工号" Display="Dynamic" /></td></tr>
            <tr><td>职位</td><td><asp:DropDownList ID="ddl_title" runat="server" /></td></tr>
            <tr><td>部门</td><td><asp:DropDownList ID="ddl_deptid" runat="server" /><asp:RequiredFieldValidator ID="rf_dept" runat="server" ControlToValidate="ddl_deptid" InitialValue="" ErrorMessage="请选择部门" Display="Dynamic" /> <a href="javascript:changedept()">调整部门</a></td></tr>
            <tr><td>系统登录名</td><td><asp:TextBox ID="username" runat="server" /></td></tr>
            <tr><td>性别</td><td><asp:RadioButtonList ID="rbl_sex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>办公地点</td><td><asp:DropDownList ID="ddl_office" runat="server" /></td></tr>
            <tr><td>公司邮箱</td><td><asp:TextBox ID="email" runat="server" /></td></tr>
            <tr><td>手机</td><td><asp:TextBox ID="mobile" runat="server" /></td></tr>
            <tr><td>电话</td><td><asp:TextBox ID="tel" runat="server" /></td></tr>
            <tr><td>传真</td><td><asp:TextBox ID="fax" runat="server" /></td></tr>
            <tr><td>直接上级</td><td><asp:TextBox ID="supermgr" runat="server" /></td></tr>
            <tr><td>证件类型</td><td><asp:DropDownList ID="ddl_idcardtype" runat="server" /></td></tr>
            <tr><td>证件号</td><td><asp:TextBox ID="idcard" runat="server" /></td></tr>
            <tr><td>年龄</td><td><asp:Label ID="age" runat="server" /></td></tr>
            <tr><td>员工状态</td><td><asp:RadioButtonList ID="rbl_status" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Selected="True">在职</asp:ListItem><asp:ListItem>离职</asp:ListItem><asp:ListItem>返聘</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>用工性质</td><td><asp:RadioButtonList ID="rbl_prop" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>全职</asp:ListItem><asp:ListItem>兼职</asp:ListItem><asp:ListItem>正式</asp:ListItem><asp:ListItem>试用</asp:ListItem><asp:ListItem>实习</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>职称</td><td><asp:DropDownList ID="ddl_position" runat="server" /></td></tr>
            <tr><td>职级</td><td><asp:DropDownList ID="ddl_rank" runat="server" /></td></tr>
            <tr><td>政治面貌</td><td><asp:DropDownList ID="ddl_politics" runat="server" /></td></tr>
            <tr><td>出生日期</td><td><asp:TextBox ID="dt_birthday" runat="server" /></td></tr>
            <tr><td>入职日期</td><td><asp:TextBox ID="dt_joinin" runat="server" /></td></tr>
            <tr><td>离职日期</td><td><asp:TextBox ID="dt_leavedate" runat="server" /></td></tr>
            <tr><td>试用开始</td><td><asp:TextBox ID="dt_shiyongstart" runat="server" /></td></tr>
            <tr><td>试用结束</td><td><asp:TextBox ID="dt_shiyongend" runat="server" /></td></tr>
            <tr><td>转正日期</td><td><asp:TextBox ID="dt_zzdate" runat="server" /></td></tr>
            <tr><td>合同开始</td><td><asp:TextBox ID="dt_htstart" runat="server" /></td></tr>
            <tr><td>合同结束</td><td><asp:TextBox ID="dt_htend" runat="server" /></td></tr>
            <tr><td>首次参加工作</td><td><asp:TextBox ID="dt_firstworkdate" runat="server" /></td></tr>
            <tr><td>毕业院校</td><td><asp:TextBox ID="graduate" runat="server" /></td></tr>
            <tr><td>专业</td><td><asp:TextBox ID="majorin" runat="server" /></td></tr>
            <tr><td>学历</td><td><asp:DropDownList ID="ddl_study" runat="server" /></td></tr>
            <tr><td>工种</td><td><asp:TextBox ID="worktype" runat="server" /></td></tr>
            <tr><td>简历来源</td><td><asp:DropDownList ID="ddl_jianlisource" runat="server" /></td></tr>
            <tr><td>离职原因</td><td><asp:TextBox ID="leavereason" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td>国籍</td><td><asp:TextBox ID="country" runat="server" /></td></tr>
            <tr><td>籍贯</td><td><asp:TextBox ID="province2" runat="server" /></td></tr>
            <tr><td>民族</td><td><asp:TextBox ID="nation" runat="server" /></td></tr>
            <tr><td>婚姻</td><td><asp:RadioButtonList ID="rbl_marry" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>未婚</asp:ListItem><asp:ListItem>已婚</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>子女</td><td><asp:RadioButtonList ID="rbl_haschild" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>有</asp:ListItem><asp:ListItem>无</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>血型</td><td><asp:TextBox ID="blood" runat="server" /></td></tr>
            <tr><td>私人手机</td><td><asp:TextBox ID="privatemobile" runat="server" /></td></tr>
            <tr><td>私人邮箱</td><td><asp:TextBox ID="privateemail" runat="server" /></td></tr>
            <tr><td>QQ</td><td><asp:TextBox ID="qq" runat="server" /></td></tr>
            <tr><td>微信</td><td><asp:TextBox ID="weixin" runat="server" /></td></tr>
            <tr><td>目前居住地址</td><td><asp:TextBox ID="address" runat="server" /></td></tr>
            <tr><td>户口所在地址</td><td><asp:TextBox ID="address2" runat="server" /></td></tr>
            <tr><td>紧急联系人1</td><td><asp:TextBox ID="urgentcontactpeople" runat="server" /></td></tr>
            <tr><td>紧急联系人1电话</td><td><asp:TextBox ID="urgentcontacttel" runat="server" /></td></tr>
            <tr><td>备用1</td><td><asp:TextBox ID="prev1" runat="server" /></td></tr>
            <tr><td>紧急联系人2</td><td><asp:TextBox ID="urgentcontactpeople2" runat="server" /></td></tr>
            <tr><td>紧急联系人2电话</td><td><asp:TextBox ID="urgentcontacttel2" runat="server" /></td></tr>
            <tr><td>备用2</td><td><asp:TextBox ID="prev2" runat="server" /></td></tr>
            <tr><td>社保类型</td><td><asp:RadioButtonList ID="rbl_shebaotype" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>城镇</asp:ListItem><asp:ListItem>农村</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>社保号</td><td><asp:TextBox ID="shebaono" runat="server" /></td></tr>
            <tr><td>医保号</td><td><asp:TextBox ID="yibaono" runat="server" /></td></tr>
            <tr><td>公积金号</td><td><asp:TextBox ID="gjjno" runat="server" /></td></tr>
            <tr><td>工资开户行</td><td><asp:TextBox ID="bankname" runat="server" /></td></tr>
            <tr><td>工资卡号</td><td><asp:TextBox ID="bankcardno" runat="server" /></td></tr>
            <tr><td>合同编号</td><td><asp:TextBox ID="contractno" runat="server" /></td></tr>
            <tr><td>合同归属</td><td><asp:TextBox ID="contractbelongto" runat="server" /></td></tr>
            <tr><td>档案编号</td><td><asp:TextBox ID="profilecode" runat="server" /></td></tr>
            <tr><td>备用3</td><td><asp:TextBox ID="prev3" runat="server" /></td></tr>
            <tr><td>备用4</td><td><asp:TextBox ID="prev4" runat="server" /></td></tr>
            <tr><td>备用5</td><td><asp:TextBox ID="prev5" runat="server" /></td></tr>
            <tr><td>创建人</td><td><asp:Label ID="adduser" runat="server" /></td></tr>
            <tr><td>最后更新</td><td><asp:Label ID="updateuser" runat="server" /></td></tr>
            <tr><td>备注</td><td><asp:TextBox ID="note" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
    </asp:Panel>
    <p>
        <asp:Button ID="add" runat="server" Text="添加" OnClick="add_Click" />
        <asp:Button ID="update" runat="server" Text="保存" OnClick="update_Click" />
        <asp:Button ID="del" runat="server" Text="删除" OnClick="del_Click" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');" />
    </p>
    <uc:staff_bottom ID="staff_bottom1" runat="server" />
</asp:Content>
