<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.admin.Pdf" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>PDF导出</title>
</head>
<body>
    <h3>PDF导出</h3>
    <p>员工档案和培训日历可以导出为 PDF。导出由 web.config 中 appSettings 的 pdf_exe 指定的程序（wkhtmltopdf）完成。</p>
</body>
</html>
