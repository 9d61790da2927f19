<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax.del_img" %>
