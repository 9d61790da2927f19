<%@ WebHandler Language="C#" Class="profile.profile.ajax_profile.profile_op" %>
