<%@ Page Language="C#" MasterPageFile="staff.Master" AutoEventWireup="true" Inherits="profile.staff.staff_contract" Title="我的合同" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>我的合同</h2>
    <asp:GridView ID="GridView1" runat="server" DataSourceID="sds" AutoGenerateColumns="false" EmptyDataText="没有合同">
        <Columns>
            <asp:BoundField DataField="contractno" HeaderText="合同编号" />
            <asp:BoundField DataField="contractname" HeaderText="合同名称" />
            <asp:BoundField DataField="contracttype" HeaderText="合同类型" />
            <asp:BoundField DataField="contractstatus" HeaderText="合同状态" />
            <asp:BoundField DataField="endtime" HeaderText="到期日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:TemplateField HeaderText="附件">
                <ItemTemplate><a href="Contarct_Attach.aspx?cid=<%# Eval("id") %>" target="_blank">查看附件</a></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnSelecting="sds_Selecting"
        SelectCommand="select id, contractno, contractname, contracttype, contractstatus, endtime from hr_contracts where staffid=@staffid order by id desc">
        <SelectParameters>
            <asp:Parameter Name="staffid" Type="Int32" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
