<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.hr_kqlist" Title="考勤" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript" src="../js/jquery.min.js"></script>
    <p><a href="bc_list.aspx">排班</a> | <a href="bc.aspx">班次</a> | <a href="hr_kqlist.aspx">考勤</a> | <a href="hr_kqtype.aspx">考勤类型</a></p>
    <h3>考勤</h3>
    <p>
        <asp:DropDownList ID="ddl_year" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_year_SelectedIndexChanged" />
        <asp:DropDownList ID="ddl_dept" runat="server" AutoPostBack="true" AppendDataBoundItems="true" OnSelectedIndexChanged="ddl_dept_SelectedIndexChanged">
            <asp:ListItem Value="">全部部门</asp:ListItem>
        </asp:DropDownList>
        <asp:PlaceHolder ID="ph_month" runat="server">
            <asp:LinkButton ID="lb_m1" runat="server" CommandArgument="1" OnClick="lbm_click">1月</asp:LinkButton>
            <asp:LinkButton ID="lb_m2" runat="server" CommandArgument="2" OnClick="lbm_click">2月</asp:LinkButton>
            <asp:LinkButton ID="lb_m3" runat="server" CommandArgument="3" OnClick="lbm_click">3月</asp:LinkButton>
            <asp:LinkButton ID="lb_m4" runat="server" CommandArgument="4" OnClick="lbm_click">4月</asp:LinkButton>
            <asp:LinkButton ID="lb_m5" runat="server" CommandArgument="5" OnClick="lbm_click">5月</asp:LinkButton>
            <asp:LinkButton ID="lb_m6" runat="server" CommandArgument="6" OnClick="lbm_click">6月</asp:LinkButton>
            <asp:LinkButton ID="lb_m7" runat="server" CommandArgument="7" OnClick="lbm_click">7月</asp:LinkButton>
            <asp:LinkButton ID="lb_m8" runat="server" CommandArgument="8" OnClick="lbm_click">8月</asp:LinkButton>
            <asp:LinkButton ID="lb_m9" runat="server" CommandArgument="9" OnClick="lbm_click">9月</asp:LinkButton>
            <asp:LinkButton ID="lb_m10" runat="server" CommandArgument="10" OnClick="lbm_click">10月</asp:LinkButton>
            <asp:LinkButton ID="lb_m11" runat="server" CommandArgument="11" OnClick="lbm_click">11月</asp:LinkButton>
            <asp:LinkButton ID="lb_m12" runat="server" CommandArgument="12" OnClick="lbm_click">12月</asp:LinkButton>
        </asp:PlaceHolder>
        <asp:Label ID="lbl_y_m" runat="server" />
    </p>
    <p id="types">考勤类型：
        <asp:Repeater ID="rpt_color" runat="server"><ItemTemplate><span class="type" data-name="<%#HttpUtility.HtmlEncode(Eval("name"))%>" data-color="<%#HttpUtility.HtmlEncode(Eval("color"))%>" style="color:#ffffff;background-color:<%#HttpUtility.HtmlEncode(Eval("color"))%>"><%#HttpUtility.HtmlEncode(Eval("name"))%></span> </ItemTemplate></asp:Repeater>
        <span class="type" data-name="" data-color="">清除</span>
    </p>
    <table id="tbl_cal" runat="server" border="1" cellspacing="0"></table>
    <script type="text/javascript">
        // Pick a 考勤类型 above, then click a day: ajax/kq_op.ashx sets it (an empty name clears the day).
        var cur = null;
        $('#types .type').click(function () { cur = $(this); $('#types .type').css('outline', ''); cur.css('outline', '2px solid #000'); });
        $('td.tbcell').click(function () {
            if (cur == null) { alert('请先选择考勤类型'); return; }
            var td = $(this), head = td.parent().children().first(), name = cur.attr('data-name'), color = cur.attr('data-color');
            var day = $('[id$=lbl_y_m]').text() + '-' + this.id.split('_')[2];
            $.get('ajax/kq_op.ashx', { displayname: head.text(), staffcode: head.attr('data-staffcode'), day: day, name: name, color: color }, function () {
                td.html(name == '' ? '&nbsp;' : $('<div style="color:#ffffff"></div>').css('background-color', color).text(name));
            });
        });
    </script>
</asp:Content>
