<%@ WebHandler Language="C#" Class="profile.profile.ajax.course_op" %>
