<%@ Page Language="C#" MasterPageFile="staff.master" AutoEventWireup="true" Inherits="profile.profile.staff_staff_scan" Title="扫描件" %>
<%@ Register Src="~/UserControls/staff_bottom.ascx" TagPrefix="uc" TagName="staff_bottom" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/staff_js.aspx?index=5&amp;staffid=<%=staffid%>"></script>
    <h3><asp:Label ID="lbl_name" runat="server" /> 的扫描件</h3>
    <p><a href="staff_scan_add.aspx?staffid=<%=staffid%>" target="_blank">上传扫描件</a></p>
    <table class="list">
        <tr><th>类型</th><th>名称</th><th>文件</th><th>上传人</th><th>上传时间</th><th></th></tr>
        <asp:Repeater ID="rpt_scan" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("doctype") %></td>
                    <td><%# Eval("docname") %></td>
                    <td><a href="Binn.ashx?id=<%# Eval("id") %>&amp;guid=<%# Eval("guid") %>" target="_blank"><%# Eval("filename") %></a></td>
                    <td><%# Eval("samaccount") %></td>
                    <td><%# Eval("createdate") %></td>
                    <td><a href="javascript:ajaxdel('ajax/del_doc.aspx?id=<%# Eval("id") %>')">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <uc:staff_bottom ID="staff_bottom" runat="server" />
</asp:Content>
