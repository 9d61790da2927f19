<%@ WebHandler Language="C#" Class="profile.profile.ajax.js_op" %>
