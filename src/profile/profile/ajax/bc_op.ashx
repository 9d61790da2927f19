<%@ WebHandler Language="C#" Class="profile.profile.ajax.bc_op" %>
