<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax.get_displayname_byid" %>
