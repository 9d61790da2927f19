<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.UserControls.staff_js" ContentType="text/javascript" %>
<asp:PlaceHolder ID="pl_new" runat="server">
document.write('<ul class="tabs"><li class="selected"><a href="staff_staff_addeditprofile.aspx">基本信息</a></li></ul>');
</asp:PlaceHolder>
<asp:PlaceHolder ID="pl_edit" runat="server">
(function () {
    var tabs = [["staff_staff_addeditprofile.aspx", "基本信息"], ["staff_staff_contract.aspx", "合同"], ["staff_staff_history.aspx", "履历"], ["staff_edu.aspx", "培训"], ["staff_file.aspx", "文档"], ["staff_scan.aspx", "扫描件"], ["staff_image.aspx", "照片"]];
    var html = '<ul class="tabs">';
    for (var i = 0; i < tabs.length; i++) {
        html += '<li' + (i == <%= index == "" ? "0" : index %> ? ' class="selected"' : '') + '><a href="' + tabs[i][0] + '?staffid=<%= staffid %>">' + tabs[i][1] + '</a></li>';
    }
    document.write(html + '</ul>');
})();
</asp:PlaceHolder>
