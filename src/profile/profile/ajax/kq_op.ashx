<%@ WebHandler Language="C#" Class="profile.profile.ajax.kq_op" %>
