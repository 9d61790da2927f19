<%@ Page Language="C#" MasterPageFile="ContractHtCenter.Master" AutoEventWireup="true" Inherits="profile.profile.contract_list_export" Title="合同导出" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>合同导出</h3>
    <p>请在<a href="ContractHtList.aspx">合同列表</a>中按条件查询后点击“导出Excel”。</p>
</asp:Content>
