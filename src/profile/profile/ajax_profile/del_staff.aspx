<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax_profile.del_staff" %>
