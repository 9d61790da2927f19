<%@ Page Language="C#" MasterPageFile="ContractHtCenter.Master" AutoEventWireup="true" Inherits="profile.profile.contract_docs" Title="合同文档中心" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ListView ID="lv_lists" runat="server" DataSourceID="sds" OnSorting="ListView_Sorting">
        <LayoutTemplate>
            <table>
                <tr>
                    <th><asp:LinkButton ID="lb_filename" runat="server" CommandName="Sort" CommandArgument="filename" CssClass="glyphicon glyphicon-sort">文件名</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_displayname" runat="server" CommandName="Sort" CommandArgument="displayname" CssClass="glyphicon glyphicon-sort">姓名</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_contracttype" runat="server" CommandName="Sort" CommandArgument="contracttype" CssClass="glyphicon glyphicon-sort">合同类别</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_contractstatus" runat="server" CommandName="Sort" CommandArgument="contractstatus" CssClass="glyphicon glyphicon-sort">合同状态</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_createdate" runat="server" CommandName="Sort" CommandArgument="createdate" CssClass="glyphicon glyphicon-sort">上传时间</asp:LinkButton></th>
                </tr>
                <tr runat="server" id="itemPlaceholder"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><a href="Binn.ashx?id=<%#Eval("id")%>&guid=<%#Eval("guid")%>" target="_blank"><%#HttpUtility.HtmlEncode(Eval("filename"))%></a></td>
                <td><%#HttpUtility.HtmlEncode(Eval("displayname"))%></td>
                <td><%#HttpUtility.HtmlEncode(Eval("contracttype"))%></td>
                <td><%#HttpUtility.HtmlEncode(Eval("contractstatus"))%></td>
                <td><%#Eval("createdate")%></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有合同文档</EmptyDataTemplate>
    </asp:ListView>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select hr_docs.id, hr_docs.guid, hr_docs.filename, hr_contracts.displayname, hr_contracts.contracttype, hr_contracts.contractstatus, hr_docs.createdate from hr_contract_doc inner join hr_contracts on hr_contracts.id=hr_contract_doc.contractid inner join hr_docs on hr_docs.id=hr_contract_doc.docid where hr_docs.isdelete=0 order by hr_docs.id desc" />
</asp:Content>
