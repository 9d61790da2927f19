<%@ Page Language="C#" MasterPageFile="ContractHtCenter.Master" AutoEventWireup="true" Inherits="profile.profile.contract_hr_doc" Title="合同附件" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ListView ID="lv_lists" runat="server" DataSourceID="sds" OnSorting="ListView_Sorting">
        <LayoutTemplate>
            <table>
                <tr>
                    <th><asp:LinkButton ID="lb_filename" runat="server" CommandName="Sort" CommandArgument="filename" CssClass="glyphicon glyphicon-sort">文件名</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_size" runat="server" CommandName="Sort" CommandArgument="size" CssClass="glyphicon glyphicon-sort">大小(KB)</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_samaccount" runat="server" CommandName="Sort" CommandArgument="samaccount" CssClass="glyphicon glyphicon-sort">上传人</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_createdate" runat="server" CommandName="Sort" CommandArgument="createdate" CssClass="glyphicon glyphicon-sort">上传时间</asp:LinkButton></th>
                </tr>
                <tr runat="server" id="itemPlaceholder"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><a href="Binn.ashx?id=<%#Eval("id")%>&guid=<%#Eval("guid")%>" target="_blank"><%#HttpUtility.HtmlEncode(Eval("filename"))%></a></td>
                <td><%#Eval("size")%></td>
                <td><%#HttpUtility.HtmlEncode(Eval("samaccount"))%></td>
                <td><%#Eval("createdate")%></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有合同附件</EmptyDataTemplate>
    </asp:ListView>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select id, guid, filename, size, samaccount, createdate from hr_docs where isdelete=0 and id in (select docid from hr_contract_doc) order by id desc" />
</asp:Content>
