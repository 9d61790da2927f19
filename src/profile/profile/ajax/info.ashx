<%@ WebHandler Language="C#" Class="profile.profile.ajax.ajax_info" %>
