<%@ WebHandler Language="C#" Class="profile.profile.ajax.checkstaffcode" %>
