<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>没有权限</title>
</head>
<body>
    <p>您没有权限访问该页面，请以管理员身份<a href="/profile/login.aspx">登录</a>。</p>
</body>
</html>
