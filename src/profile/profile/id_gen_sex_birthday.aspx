<%@ Page Language="C#" MasterPageFile="staff.master" AutoEventWireup="true" Inherits="profile.profile.id_gen_sex_birthday" Title="按身份证生成生日性别" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p>根据15位或18位身份证号，生成员工的出生日期和性别。</p>
    <asp:Button ID="btn_gen" runat="server" Text="全部员工" OnClick="btn_gen_Click" />
    <asp:Button ID="btn_party" runat="server" Text="只生成生日或性别为空的员工" OnClick="btn_party_Click" />
</asp:Content>
