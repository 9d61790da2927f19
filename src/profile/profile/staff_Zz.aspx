<%@ Page Language="C#" MasterPageFile="joinleave.Master" AutoEventWireup="true" Inherits="profile.profile.staff_zz" Title="转正办理" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>转正办理</h3>
    <p>
        <asp:DropDownList ID="ddl_types" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_types_SelectedIndexChanged">
            <asp:ListItem Value="">全部</asp:ListItem>
            <asp:ListItem Value="0">未确认</asp:ListItem>
            <asp:ListItem Value="1">已确认</asp:ListItem>
        </asp:DropDownList>
        关键字：<asp:TextBox ID="txt_key" runat="server" />
        转正原因：<asp:TextBox ID="txt_zzreason" runat="server" />
        转正日期：<asp:TextBox ID="txt_from" runat="server" /> 至 <asp:TextBox ID="txt_to" runat="server" />
        <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
        <asp:LinkButton ID="lb_export" runat="server" OnClick="Export">导出Excel</asp:LinkButton>
        共 <asp:Label ID="lbl_total" runat="server" /> 条
    </p>
    <p>
        <input type="button" value="新增转正" onclick="jlPop('staff_Zz_New.aspx', '新增转正')" />
        <input type="button" value="确认转正" onclick="jlDo('staff_zz_ajax.aspx', 'iszz', jlIds())" />
        <input type="button" value="删除" onclick="if (confirm('确定删除吗？')) jlDo('staff_zz_ajax.aspx', 'delete_zz', jlIds())" />
    </p>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" CancelSelectOnNullParameter="false" OnSelected="sds_Selected"
        SelectCommand="select * from hr_data_zz where (@isok is null or isok=@isok) and (@key is null or displayname+dept+title like '%'+@key+'%') and (@zzreason is null or zzreason like '%'+@zzreason+'%') and (@from is null or zzdate>=@from) and (@to is null or zzdate<=@to) order by id desc">
        <SelectParameters>
            <asp:ControlParameter Name="isok" ControlID="ddl_types" PropertyName="SelectedValue" />
            <asp:ControlParameter Name="key" ControlID="txt_key" PropertyName="Text" />
            <asp:ControlParameter Name="zzreason" ControlID="txt_zzreason" PropertyName="Text" />
            <asp:ControlParameter Name="from" ControlID="txt_from" PropertyName="Text" />
            <asp:ControlParameter Name="to" ControlID="txt_to" PropertyName="Text" />
        </SelectParameters>
    </asp:SqlDataSource>
    <asp:ListView ID="lv_lists" runat="server" DataSourceID="sds" OnSorting="ListView_Sorting">
        <LayoutTemplate>
            <table border="1" cellspacing="0">
                <tr>
                    <th></th>
                    <th><asp:LinkButton ID="lb_displayname" runat="server" CommandName="Sort" CommandArgument="displayname">姓名</asp:LinkButton></th>
                    <th>员工号</th>
                    <th><asp:LinkButton ID="lb_dept" runat="server" CommandName="Sort" CommandArgument="dept">部门</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_title" runat="server" CommandName="Sort" CommandArgument="title">职务</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_ozzdate" runat="server" CommandName="Sort" CommandArgument="ozzdate">原计划转正</asp:LinkButton></th>
                    <th><asp:LinkButton ID="lb_zzdate" runat="server" CommandName="Sort" CommandArgument="zzdate">实际转正</asp:LinkButton></th>
                    <th>相差</th><th>日期变化(月)</th><th>转正原因</th>
                    <th><asp:LinkButton ID="lb_note" runat="server" CommandName="Sort" CommandArgument="note">备注</asp:LinkButton></th>
                    <th>状态</th><th>办理人</th>
                </tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><input type="checkbox" class="sel" value="<%#Eval("id")%>" /></td>
                <td><a href="javascript:jlPop('staff_Zz_New.aspx?id=<%#Eval("id")%>', '转正')"><%#Eval("displayname")%></a></td>
                <td><%#Eval("staffcode")%></td>
                <td><%#Eval("dept")%></td>
                <td><%#Eval("title")%></td>
                <td><%#GetDate(Eval("ozzdate"))%></td>
                <td><%#GetDate(Eval("zzdate"))%></td>
                <td><%#GetDayDiff(Eval("zzdate"), Eval("ozzdate"))%></td>
                <td><%#Eval("monthchange")%></td>
                <td><%#Eval("zzreason")%></td>
                <td><%#Eval("note")%></td>
                <td><%#GetDay(Eval("zzdate"), Eval("isok"))%></td>
                <td><%#Eval("okname")%></td>
            </tr>
        </ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
</asp:Content>
