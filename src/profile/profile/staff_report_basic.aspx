<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.staff_report_basic" Title="基础报表" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server">
    <script src="../js/jquery.min.js"></script>
    <script src="../js/bars.js"></script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>基础报表</h3>
    <div id="charts"></div>
    <script>
        // One chart per data set of the chart-data pages in ajax_profile/.
        $.each({
            'staff_sex.aspx?t=sex': '性别占比', 'staff_sex.aspx?t=pro2': '籍贯占比（前8）', 'staff_sex.aspx?t=deptman': '各部门男性', 'staff_sex.aspx?t=deptwoman': '各部门女性',
            'staff_sex.aspx?t=studyman': '各学历男性', 'staff_sex.aspx?t=studywoman': '各学历女性', 'staff_study.aspx?t=study': '学历', 'staff_study.aspx?t=position': '职位',
            'staff_study.aspx?t=benke1': '各部门本科及以上', 'staff_study.aspx?t=benke2': '各部门大专及以下', 'staff_age.aspx?t=year1': '入职1年内人数最多的部门', 'staff_age.aspx?t=year5': '入职5年以上人数最多的部门'
        }, function (url, title) {
            bars($('<div><h4>' + title + '</h4></div>').appendTo('#charts'), 'ajax_profile/' + url);
        });
    </script>
</asp:Content>
