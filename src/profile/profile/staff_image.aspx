<%@ Page Language="C#" MasterPageFile="staff.master" AutoEventWireup="true" Inherits="profile.profile.staff_staff_image" Title="员工照片" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <script src="../UserControls/staff_js.aspx?index=6&amp;staffid=<%=staffid%>"></script>
    <h3><asp:Label ID="lbl_name" runat="server" /> 的照片</h3>
    <p><a href="javascript:pop('add_image.aspx?staffid=<%=staffid%>')">上传照片</a></p>
    <asp:Repeater ID="rpt_image" runat="server">
        <ItemTemplate>
            <div class="image">
                <a href="<%# Eval("imgurl") %>" target="_blank"><img src="<%# Eval("imgurl") %>" width="200" /></a>
                <p><%# Eval("note") %> <a href="javascript:ajaxdel('ajax/del_img.aspx?id=<%# Eval("id") %>')">删除</a></p>
            </div>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
