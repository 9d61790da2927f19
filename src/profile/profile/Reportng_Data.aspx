<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.Reportng_Data" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>人员数据统计</title>
    <script src="../js/jquery.min.js"></script>
    <script src="../js/bars.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>人员数据统计</h3>
        <p>统计项：<select id="types"><option value="dept">部门</option><option value="study">学历</option><option value="sex">性别</option><option value="position">职位</option><option value="title">职务</option><option value="province2">籍贯</option><option value="status">状态</option></select>
            入职日期：<input id="dt1" type="date" /> 至 <input id="dt2" type="date" /></p>
        <p>部门：<input id="dept" /> 职务：<input id="title" /> 职位：<input id="position" /> 学历：<input id="study" /> 状态：<input id="status" /></p>
        <p><input type="button" value="我的部门在职人员" onclick="draw('staff_report.aspx', [])" />
            <input type="button" value="全部人员（按条件）" onclick="draw('staff_prop.aspx', ['dept', 'title', 'position', 'study', 'status'])" /></p>
        <div id="chart"></div>
    </form>
    <script>
        // Counts by the chosen item from the /helpdesk chart-data pages.
        function draw(page, fields) {
            var url = '../../helpdesk/helpdesk/ajax/' + page + '?types=' + $('#types').val() + '&dt1=' + $('#dt1').val() + '&dt2=' + $('#dt2').val();
            $.each(fields, function (i, f) { url += '&' + f + '=' + encodeURIComponent($('#' + f).val()); });
            bars($('#chart').empty(), url);
        }
    </script>
</body>
</html>
