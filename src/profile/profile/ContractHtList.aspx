<%@ Page Language="C#" MasterPageFile="ContractHtCenter.Master" AutoEventWireup="true" Inherits="profile.profile.contract_list" Title="合同列表" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>合同编号：<asp:TextBox ID="txt_contractno" runat="server" />
        姓名：<asp:TextBox ID="txt_username" runat="server" />
        合同名称：<asp:TextBox ID="txt_contractname" runat="server" />
        到期日期：<asp:TextBox ID="txt_expireto" runat="server" /> 至 <asp:TextBox ID="txt_expireto2" runat="server" />
        状态：<asp:DropDownList ID="ddl_state" runat="server" AutoPostBack="true" AppendDataBoundItems="true" OnSelectedIndexChanged="ddl_state_SelectedIndexChanged">
            <asp:ListItem Value="">全部</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
        <asp:LinkButton ID="lb_export" runat="server" Text="导出Excel" OnClick="lb_export_Click" />
        <a href="###" onclick="delSelected();return false;">删除所选</a></p>
    <script type="text/javascript">
        function delSelected() {
            var ids = [], cbs = document.getElementsByName('cb_id');
            for (var i = 0; i < cbs.length; i++) if (cbs[i].checked) ids.push(cbs[i].value);
            if (ids.length == 0 || !confirm('确定删除所选合同及其附件？')) return;
            var x = new XMLHttpRequest();
            x.open('GET', 'ajax_profile/del_contractbyid.aspx?id=' + ids.join(','), false);
            x.send();
            location.href = 'ContractHtList.aspx';
        }
    </script>
    <asp:ListView ID="lv_lists" runat="server" OnSorting="ListView_Sorting" OnPagePropertiesChanging="DataPager1_PagePropertiesChanging">
        <LayoutTemplate>
            <table>
                <tr>
                    <th></th>
                    <th><asp:LinkButton ID="lb_id" runat="server" CommandName="Sort" CommandArgument="id" CssClass="glyphicon glyphicon-sort">编号</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_contractname" runat="server" CommandName="Sort" CommandArgument="contractname" CssClass="glyphicon glyphicon-sort">合同名称</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_displayname" runat="server" CommandName="Sort" CommandArgument="displayname" CssClass="glyphicon glyphicon-sort">姓名</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_contracttype" runat="server" CommandName="Sort" CommandArgument="contracttype" CssClass="glyphicon glyphicon-sort">合同类别</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_contractstatus" runat="server" CommandName="Sort" CommandArgument="contractstatus" CssClass="glyphicon glyphicon-sort">合同状态</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_begintime" runat="server" CommandName="Sort" CommandArgument="begintime" CssClass="glyphicon glyphicon-sort">开始日期</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_endtime" runat="server" CommandName="Sort" CommandArgument="endtime" CssClass="glyphicon glyphicon-sort">结束日期</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_contractno" runat="server" CommandName="Sort" CommandArgument="contractno" CssClass="glyphicon glyphicon-sort">合同编号</asp:LinkButton></th>
                </tr>
                <tr runat="server" id="itemPlaceholder"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr <%#Warning(Eval("contractstatus"), Eval("endtime"))%>>
                <td><input type="checkbox" name="cb_id" value="<%#Eval("id")%>" /></td>
                <td><%#Eval("id")%></td>
                <td><%#HttpUtility.HtmlEncode(Eval("contractname"))%></td>
                <td><%#HttpUtility.HtmlEncode(Eval("displayname"))%></td>
                <td><%#HttpUtility.HtmlEncode(Eval("contracttype"))%></td>
                <td><%#HttpUtility.HtmlEncode(Eval("contractstatus"))%></td>
                <td><%#FormatDate(Eval("begintime"))%></td>
                <td><%#FormatDate(Eval("endtime"))%></td>
                <td><%#HttpUtility.HtmlEncode(Eval("contractno"))%></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有合同</EmptyDataTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
</asp:Content>
