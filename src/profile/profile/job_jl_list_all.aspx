<%@ Page Language="C#" MasterPageFile="job.Master" AutoEventWireup="true" Inherits="profile.profile.job_jl_list" Title="全部简历" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p>文件名：<asp:TextBox ID="txt_title" runat="server" />
        上传日期：<asp:TextBox ID="txt_from" runat="server" /> 至 <asp:TextBox ID="txt_to" runat="server" />
        <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" /></p>
    <asp:ListView ID="ListView1" runat="server">
        <LayoutTemplate>
            <table>
                <tr><th></th><th>文件名</th><th>备注</th><th>来源</th><th>上传人</th><th>上传日期</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><input type="checkbox" name="hf_ids" value="<%# Eval("id") %>" /></td>
                <td><a href="Binn.ashx?id=<%# Eval("docid") %>&amp;guid=" target="_blank"><%# Eval("filename") %></a></td>
                <td><%# Eval("note") %></td>
                <td><%# Eval("jianlisource") %></td>
                <td><%# Eval("opusername") %></td>
                <td><%# Eval("adddate", "{0:yyyy-MM-dd}") %></td>
                <td><a href="jl_insert.aspx?id=<%# Eval("id") %>">编辑</a></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>没有简历</EmptyDataTemplate>
    </asp:ListView>
    <input type="hidden" id="theids" name="theids" />
    <asp:Button ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" />
    <asp:Button ID="btn_del" runat="server" Text="彻底删除" OnClick="btn_del_Click" OnClientClick="setids();" />
    <script type="text/javascript">
        function setids() {
            var s = '', c = document.getElementsByName('hf_ids');
            for (var i = 0; i < c.length; i++) if (c[i].checked) s += c[i].value + ',';
            document.getElementById('theids').value = s;
        }
    </script>
</asp:Content>
