<%@ Page Language="C#" MasterPageFile="joinleave.Master" AutoEventWireup="true" Inherits="profile.profile.joinleave_workyear" Title="人员离职工龄统计" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>人员离职工龄统计</h3>
    <p>统计方式：<asp:RadioButtonList ID="ddl_timetypes" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="ddl_timetypes_SelectedIndexChanged">
        <asp:ListItem Value="year" Selected="True">按年</asp:ListItem>
        <asp:ListItem Value="month">按月</asp:ListItem>
    </asp:RadioButtonList></p>
    <asp:PlaceHolder ID="pl_year" runat="server">
        <p>从 <asp:DropDownList ID="ddl_fromyear" runat="server" /> 年 <asp:DropDownList ID="ddl_frommonth" runat="server" />
        到 <asp:DropDownList ID="ddl_toyear" runat="server" /> 年 <asp:DropDownList ID="ddl_tomonth" runat="server" /></p>
    </asp:PlaceHolder>
    <p>部门：<asp:CheckBoxList ID="cb_depts" runat="server" DataTextField="dept" RepeatDirection="Horizontal" RepeatLayout="Flow" /></p>
    <p>工龄：<asp:CheckBoxList ID="cb_workyear" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem>0-2年</asp:ListItem>
        <asp:ListItem>3-5年</asp:ListItem>
        <asp:ListItem>6-10年</asp:ListItem>
        <asp:ListItem>11-15年</asp:ListItem>
        <asp:ListItem>15年以上</asp:ListItem>
    </asp:CheckBoxList></p>
    <input type="button" value="统计" onclick="jlStat('stat_by_workyear.aspx', { workyears: jlChecked('cb_workyear') })" />
    <iframe id="stat" name="stat" width="100%" height="400" frameborder="0"></iframe>
</asp:Content>
