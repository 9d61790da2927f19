<%@ WebHandler Language="C#" Class="profile.profile._uploadfile" %>
