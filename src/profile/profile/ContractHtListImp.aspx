<%@ Page Language="C#" MasterPageFile="ContractHtCenter.Master" AutoEventWireup="true" Inherits="profile.profile.contract_list_import" Title="合同导入" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>合同导入</h3>
    <p>Excel 第一行为列名：员工号、合同名称、合同类别、合同状态、合同编号、开始日期、结束日期、签订日期、经办人、是否更新档案（是/否）。</p>
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <asp:Button ID="btn_submit" runat="server" Text="导入" OnClick="btn_submit_Click" />
</asp:Content>
