<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.staff_data_analyse" Title="人员数据分析" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>人员数据分析</h3>
    <p>在职人数：<asp:Label ID="lbl_total" runat="server" /> 今年入职：<asp:Label ID="lbl_joinin" runat="server" /> 今年离职：<asp:Label ID="lbl_leave" runat="server" /></p>
    <h4>各部门在职人数</h4>
    <asp:DataList ID="dl_people" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <ItemTemplate><span class="item"><%# Eval("name") %>：<%# Eval("c") %></span> </ItemTemplate>
    </asp:DataList>
    <h4>各学历在职人数</h4>
    <asp:DataList ID="ddl_study" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <ItemTemplate><span class="item"><%# Eval("name") %>：<%# Eval("c") %></span> </ItemTemplate>
    </asp:DataList>
</asp:Content>
