<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.UserControls.dept_js" ContentType="text/javascript" %>
document.write('<ul class="tab"><li class="<%=index == "0" ? "active" : ""%>"><a href="staff_dept_list.aspx">部门列表</a></li><li class="<%=index == "1" ? "active" : ""%>"><a href="staff_dept_addedit.aspx">添加部门</a></li></ul>');
