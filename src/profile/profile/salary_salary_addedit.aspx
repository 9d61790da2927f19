<%@ Page Language="C#" MasterPageFile="salary_salary.master" AutoEventWireup="true" Inherits="profile.profile.salary_salary_addedit" Title="工资" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td>员工号</td><td><asp:TextBox ID="staffcode" runat="server" />
            <asp:RequiredFieldValidator ID="rf_staffcode" runat="server" ControlToValidate="staffcode" ErrorMessage="请输入员工号" /></td></tr>
        <tr><td>年月</td><td><asp:DropDownList ID="ddl_year" runat="server" />年
            <asp:DropDownList ID="ddl_month" runat="server">
                <asp:ListItem>1</asp:ListItem>
                <asp:ListItem>2</asp:ListItem>
                <asp:ListItem>3</asp:ListItem>
                <asp:ListItem>4</asp:ListItem>
                <asp:ListItem>5</asp:ListItem>
                <asp:ListItem>6</asp:ListItem>
                <asp:ListItem>7</asp:ListItem>
                <asp:ListItem>8</asp:ListItem>
                <asp:ListItem>9</asp:ListItem>
                <asp:ListItem>10</asp:ListItem>
                <asp:ListItem>11</asp:ListItem>
                <asp:ListItem>12</asp:ListItem>
            </asp:DropDownList>月</td></tr>
        <tr><td>工资</td><td><asp:TextBox ID="basic" runat="server" /></td></tr>
        <tr><td>加班费</td><td><asp:TextBox ID="overtime" runat="server" /></td></tr>
        <tr><td>奖金</td><td><asp:TextBox ID="bonus" runat="server" /></td></tr>
        <tr><td>其他补贴</td><td><asp:TextBox ID="othersubsidy" runat="server" /></td></tr>
        <tr><td>高温津贴</td><td><asp:TextBox ID="highsubsidy" runat="server" /></td></tr>
        <tr><td>满勤奖</td><td><asp:TextBox ID="fullday" runat="server" /></td></tr>
        <tr><td>养老保险金</td><td><asp:TextBox ID="retire" runat="server" /></td></tr>
        <tr><td>医疗保险金</td><td><asp:TextBox ID="medical" runat="server" /></td></tr>
        <tr><td>失业保险金</td><td><asp:TextBox ID="unemployeed" runat="server" /></td></tr>
        <tr><td>住房公积金</td><td><asp:TextBox ID="housing" runat="server" /></td></tr>
        <tr><td>无薪假期</td><td><asp:TextBox ID="nosalary" runat="server" /></td></tr>
        <tr><td>个人所得税</td><td><asp:TextBox ID="tax" runat="server" /></td></tr>
        <tr><td>其他调整</td><td><asp:TextBox ID="adjust" runat="server" /></td></tr>
        <tr><td>实发薪金</td><td><asp:TextBox ID="total" runat="server" /></td></tr>
        <tr><td></td><td>
            <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
            <asp:Button ID="btn_update" runat="server" Text="保存" OnClick="btn_update_Click" />
            <asp:Button ID="btn_del" runat="server" Text="删除" OnClick="btn_delete_Click" />
        </td></tr>
    </table>
</asp:Content>
