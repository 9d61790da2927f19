<%@ Page Language="C#" MasterPageFile="setting.master" AutoEventWireup="true" Inherits="profile.profile.setting_param" Title="参数设置" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>参数设置</h3>
    <p>字典设置：学历、职位、部门等下拉列表的选项。</p>
    <p>邮件模板：招聘时发送的面试、录用、辞谢通知。</p>
    <p>身份证接口设置：身份证接口的地址和 AppCode。</p>
</asp:Content>
