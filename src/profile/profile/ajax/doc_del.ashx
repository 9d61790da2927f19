<%@ WebHandler Language="C#" Class="profile.profile.ajax.doc_del" %>
